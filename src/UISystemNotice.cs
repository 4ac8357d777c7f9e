using UnityEngine;

/// <summary>
/// Shows one system notice for its duration, then the next queued one. Its button opens the
/// notice's screen, or a GM notice's page.
/// </summary>
public class UISystemNotice : UIBase
{
	public TextMesh Content;
	public TextMesh Label;
	public tk2dUIItem Button;

	private SystemNoticeData _data;
	private float _left;

	protected override void _Awake()
	{
		Button.OnClick += OnButtonClick;
	}

	public void SetNotice(SystemNoticeData data)
	{
		_data = data;
		_left = data.Duration;
		Content.text = data.Content;
		Label.text = data.Label;
		Button.gameObject.SetActive(data.Link_ui != UIConfig.ui_None || !string.IsNullOrEmpty(data.Link_url));
		Show();
	}

	private void OnButtonClick()
	{
		if (_data.Link_ui != UIConfig.ui_None)
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(_data.Link_ui, _data.Link_ui_tab);
		else
			Application.OpenURL(_data.Link_url);
	}

	private void Update()
	{
		_left -= Time.deltaTime;
		if (_left <= 0f)
		{
			Close();
		}
	}

	protected override void _SetClose()
	{
		base._SetClose();
		gameObject.SetActive(false);
		mySingleton<MyUIManager>.Instance.UI_SystemNotice = null;
		SystemNoticeData next = mySingleton<MyChatManager>.Instance.DequeueNotice();
		if (next != null)
		{
			mySingleton<MyUIManager>.Instance.ShowSystemNotice(next);
		}
	}
}
