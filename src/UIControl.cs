using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screens on the UI root, in layers. ShowUI puts a screen on top of the current layer;
/// CreateLayer starts a new layer above, which is dropped again when its last screen closes.
/// Everything from the topmost panel up is visible, and only the top screen is active.
/// </summary>
public class UIControl : MonoBehaviour
{
	public readonly List<UILayer> Layers = new List<UILayer>();
	public UILayer CurrentLayer;

	private readonly Dictionary<UIConfig, UIBase> _closed = new Dictionary<UIConfig, UIBase>();

	private void Awake()
	{
		CreateLayer();
	}

	public void CreateLayer()
	{
		if (CurrentLayer != null && CurrentLayer.GetTop() != null)
		{
			CurrentLayer.GetTop().Deactive();
		}
		CurrentLayer = new UILayer();
		Layers.Add(CurrentLayer);
	}

	/// <summary>
	/// Shows the screen on top of the current layer; the screen below is deactivated unless
	/// keepBelow (a message box leaves it as it is).
	/// </summary>
	public UIBase ShowUI(UIConfig id, int tab = 0, bool keepBelow = false)
	{
		UIBase ui = CurrentLayer.GetUIByName(id);
		if (ui != null)
		{
			CurrentLayer.UIList.Remove(ui);
		}
		else if (_closed.TryGetValue(id, out ui))
		{
			_closed.Remove(id);
		}
		else
		{
			ui = mySingleton<MyUIManager>.Instance.CreateView<UIBase>(ViewPath(id));
			ui.Name = id;
		}
		if (CurrentLayer.GetTop() != null && !keepBelow)
		{
			CurrentLayer.GetTop().Deactive();
		}
		CurrentLayer.UIList.Add(ui);
		if (!ui.IsShow)
		{
			ui.Show();
		}
		if (ui is ITabbed)
		{
			(ui as ITabbed).SetTab(tab);
		}
		UpdateView();
		return ui;
	}

	/// <summary>
	/// A closed screen is kept hidden and shown again by the next ShowUI of its id.
	/// </summary>
	internal void Remove(UIBase ui)
	{
		foreach (UILayer layer in Layers)
		{
			layer.UIList.Remove(ui);
		}
		ui.Deactive();
		ui.Dispose();
		ui.gameObject.SetActive(false);
		if (_closed.ContainsKey(ui.Name))
		{
			Destroy(ui.gameObject);
		}
		else
		{
			_closed[ui.Name] = ui;
		}
		while (Layers.Count > 1 && CurrentLayer.NumUI == 0)
		{
			Layers.Remove(CurrentLayer);
			CurrentLayer = Layers[Layers.Count - 1];
		}
		UpdateView();
	}

	public UIBase GetUI(UIConfig id)
	{
		foreach (UILayer layer in Layers)
		{
			UIBase ui = layer.GetUIByName(id);
			if (ui != null)
			{
				return ui;
			}
		}
		return null;
	}

	public static string ViewPath(UIConfig id)
	{
		return "UI/UI" + id.ToString().Substring(3);
	}

	private void UpdateView()
	{
		List<UIBase> all = new List<UIBase>();
		foreach (UILayer layer in Layers)
		{
			all.AddRange(layer.UIList);
		}
		int from = all.FindLastIndex(ui => ui.Type == UIType.Panel);
		for (int i = 0; i < all.Count; i++)
		{
			all[i].gameObject.SetActive(i >= from);
		}
		UIMainMenu menu = mySingleton<MyUIManager>.Instance.UI_MainMenu;
		if (menu != null)
		{
			menu.Show = from < 0 && Application.loadedLevel == (int)MySystemManager.LevelLevel.Scene;
		}
	}

	private void Update()
	{
		UIBase top = CurrentLayer.GetTop();
		if (top != null && top.IsShow && !top.IsActived)
		{
			top.Active();
		}
	}

	private void OnLevelWasLoaded(int level)
	{
		if (level == (int)MySystemManager.LevelLevel.Scene && mySingleton<MyUIManager>.Instance.UI_MainMenu == null)
		{
			mySingleton<MyUIManager>.Instance.UI_MainMenu = mySingleton<MyUIManager>.Instance.CreateView<UIMainMenu>("UI/UIMainMenu");
		}
		UpdateView();
	}
}

public class UILayer
{
	public readonly List<UIBase> UIList = new List<UIBase>();

	public int NumUI { get { return UIList.Count; } }

	public UIBase GetTop()
	{
		return UIList.Count > 0 ? UIList[UIList.Count - 1] : null;
	}

	public UIBase GetUIByName(UIConfig name)
	{
		return UIList.Find(ui => ui.Name == name);
	}
}
