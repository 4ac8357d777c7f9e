using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// Regular arena: the player's rank, the attempts left and the players to challenge.
/// </summary>
public class UIArena : UIPanelBase
{
	public TextMesh TextRank;
	public TextMesh TimesLeft;
	public GridLayout Targets;

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}

	protected override void _OnActived()
	{
		base._OnActived();
		UpdateArenaState();
	}

	public void UpdateArenaState()
	{
		TextRank.text = mySingleton<MyArenaManager>.Instance.Rank.ToString();
		TimesLeft.text = mySingleton<MyArenaManager>.Instance.TimesLeft + "/" + mySingleton<MyArenaManager>.Instance.MAX_CHALLENGE_TIMES;
		SetChallengeTargets(false);
	}

	/// <summary>
	/// Shows the targets of the last arena state; a reset scrolls the list back to its top.
	/// </summary>
	public void SetChallengeTargets(bool reset)
	{
		List<IGridDataHolder> list = new List<IGridDataHolder>();
		foreach (t_arena_target target in mySingleton<MyArenaManager>.Instance.ArenaTargets)
		{
			list.Add(new ArenaTargetData() { data = target });
		}
		Targets.SetData(list);
		if (reset)
			Targets.ScrollableArea.Value = 0;
	}
}
