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
/// A tip that its screen shows and hides where it floats.
/// </summary>
public class FloatingTips : TipBase
{
	public FloatingTips()
	{
		Type = TipsType.Floating;
	}
}
