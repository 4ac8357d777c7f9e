using Misc.Core.Signals;
using UnityEngine;

/// <summary>
/// Owns the UI root, which is kept across scene loads, and the screens, tints and notices on it.
/// </summary>
public class MyUIManager : mySingleton<MyUIManager>
{
	public GameObject UIRoot;
	public UIControl UI_Control;
	public UIMainMenu UI_MainMenu;
	public UITextTint UI_TextTint;
	public UITopTint UI_TopTint;
	public UIBase UI_SystemNotice;
	public Color ColorCostUnavail = Color.red;

	private UISystemNotice _systemNotice;

	public UIChat UI_Chat
	{
		get { return UI_Control == null ? null : UI_Control.GetUI(UIConfig.ui_Chat) as UIChat; }
	}

	public void Init()
	{
		UIRoot = new GameObject("UIRoot");
		Object.DontDestroyOnLoad(UIRoot);
		UI_Control = UIRoot.AddComponent<UIControl>();
		UI_TextTint = CreateView<UITextTint>("UI/UITextTint");
		UI_TopTint = CreateView<UITopTint>("UI/UITopTint");
		UI_TextTint.gameObject.SetActive(false);
		UI_TopTint.gameObject.SetActive(false);
		UI_Control.ShowUI(UIConfig.ui_Gateway);
	}

	/// <summary>
	/// Instantiates the view at path under the UI root, named after the view.
	/// </summary>
	public T CreateView<T>(string path) where T : Component
	{
		GameObject go = Object.Instantiate(Resources.Load(path)) as GameObject;
		go.name = path.Substring(path.LastIndexOf('/') + 1);
		go.transform.parent = UIRoot.transform;
		return go.GetComponent<T>();
	}

	public void ShowMessageBox(string text, UIMessageBoxType type, Slot<UIMessageBoxConfirmType> callback = null, float delay = 0f)
	{
		UIMessageBox box = UI_Control.ShowUI(UIConfig.ui_MessageBox, 0, true) as UIMessageBox;
		box.SetMessage(text, type, callback, delay);
	}

	public void ShowSystemNotice(SystemNoticeData data)
	{
		if (_systemNotice == null)
		{
			_systemNotice = CreateView<UISystemNotice>("UI/UISystemNotice");
			_systemNotice.Name = UIConfig.ui_SystemNotice;
		}
		UI_SystemNotice = _systemNotice;
		_systemNotice.SetNotice(data);
	}
}
