using UnityEngine;

public interface ITipData
{
}

/// <summary>
/// A tip docked beside the items it is registered to: shown while one of them is pressed.
/// </summary>
public class DockedTips : TipBase
{
	public DockedTips()
	{
		Type = TipsType.Docked;
	}

	public void Register(tk2dUIItem item)
	{
		item.OnDown += Show;
		item.OnUp += Hide;
	}
}

/// <summary>
/// A tip that its screen shows where it floats; the next touch anywhere hides it.
/// </summary>
public class FloatingTips : TipBase
{
	public FloatingTips()
	{
		Type = TipsType.Floating;
	}

	protected override void _SetShow()
	{
		base._SetShow();
		tk2dUIManager.Instance.OnAnyPress -= Hide;
		tk2dUIManager.Instance.OnAnyPress += Hide;
	}

	protected override void _SetHide()
	{
		tk2dUIManager.Instance.OnAnyPress -= Hide;
		base._SetHide();
	}
}
