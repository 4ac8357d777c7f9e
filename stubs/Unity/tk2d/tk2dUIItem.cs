// Stand-in for 2D Toolkit's tk2dUIItem, tk2dUIBaseItemControl and tk2dUIManager; the host touches items through Simulate*.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public event Action<tk2dUIItem> OnDownUIItem;
	public event Action<tk2dUIItem> OnUpUIItem;
	public event Action<tk2dUIItem> OnClickUIItem;

	bool Touchable
	{
		get { return enabled && gameObject.activeInHierarchy; }
	}

	/// <summary>Presses the item; a hidden or disabled item takes no touch.</summary>
	public void SimulateDown()
	{
		if (Touchable) Down();
	}

	public void SimulateUp()
	{
		if (Touchable) Up();
	}

	/// <summary>Down, up and click, as a tap on the item.</summary>
	public void SimulateClick()
	{
		if (!Touchable) return;
		Down();
		Up();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
	}

	void Down()
	{
		tk2dUIManager.AnyPress();
		if (OnDown != null) OnDown();
		if (OnDownUIItem != null) OnDownUIItem(this);
	}

	void Up()
	{
		if (OnUp != null) OnUp();
		if (OnUpUIItem != null) OnUpUIItem(this);
	}
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
	public tk2dUIItem uiItem;
}

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;

	public event Action OnAnyPress;

	public static tk2dUIManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (tk2dUIManager)FindObjectOfType(typeof(tk2dUIManager));
				if (instance == null) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			}
			return instance;
		}
	}

	internal static void AnyPress()
	{
		if (instance != null && instance.OnAnyPress != null) instance.OnAnyPress();
	}
}
