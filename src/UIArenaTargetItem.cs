/*
 * A grid row for one arena player. A click on its item is passed on as this row to the grid's
 * OnClick handler, and DoSetData fills the three texts from an ArenaTargetData.
 */
using UnityEngine;

/// <summary>
/// One arena player in a list: name, level and rank.
/// </summary>
public class UIArenaTargetItem : UIGridItem
{
	public TextMesh TextName;
	public TextMesh TextLevel;
	public TextMesh TextRank;
	public tk2dUIItem UIItem;

	public ArenaTargetData Data;

	void Awake()
	{
		UIItem.OnClick += OnUIItemClick;
	}

	void OnUIItemClick()
	{
		if (OnClick != null)
			OnClick(this);
	}

	protected override void DoSetData(IGridDataHolder data)
	{
		Data = data as ArenaTargetData;
		TextName.text = Data.data.nick;
		// The level is shown as Lv. followed by the number, e.g. Lv.25.
		TextLevel.text = "Lv." + Data.data.level;
		TextRank.text = Data.data.rank.ToString();
	}
}

public class ArenaTargetData : IGridDataHolder
{
	public proto.t_arena_target data;
}
