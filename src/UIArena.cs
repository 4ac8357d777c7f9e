using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// Regular arena: the player's rank, the attempts left and the players to challenge; its buttons open
/// the rank list, the records and the defence line-up, change the targets and reset the cooldown or
/// the attempts.
/// </summary>
public class UIArena : UIPanelBase
{
	public TextMesh TextRank;
	public TextMesh TimesLeft;
	public GridLayout Targets;

	public tk2dUIItem ButtonRank;
	public tk2dUIItem ButtonRecord;
	public tk2dUIItem ButtonChangeTarget;
	public tk2dUIItem ButtonTimeReset;
	public tk2dUIItem ButtonTimesReset;
	public tk2dUIItem ButtonChangeDefender;

	protected override void _Awake()
	{
		base._Awake();
		ButtonRank.OnClickUIItem += OnButtonItemClick;
		ButtonRecord.OnClickUIItem += OnButtonItemClick;
		ButtonChangeTarget.OnClickUIItem += OnButtonItemClick;
		ButtonTimeReset.OnClickUIItem += OnButtonItemClick;
		ButtonTimesReset.OnClickUIItem += OnButtonItemClick;
		ButtonChangeDefender.OnClickUIItem += OnButtonItemClick;
	}

	void OnButtonItemClick(tk2dUIItem item)
	{
		if (item == ButtonRank)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaRank, 0);
		}
		else if (item == ButtonRecord)
		{
			mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaRecord, 0);
		}
		else if (item == ButtonChangeTarget)
		{
			mySingleton<MyNetManager>.Instance.arenaController.ChangeTarget();
		}
		else if (item == ButtonTimeReset)
		{
			mySingleton<MyNetManager>.Instance.arenaController.ChallengeTimeReset();
		}
		else if (item == ButtonTimesReset)
		{
			mySingleton<MyNetManager>.Instance.arenaController.ChallengeTimesReset();
		}
		else if (item == ButtonChangeDefender)
		{
			UIEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle, 0) as UIEmbattle;
			embattle.SetEmbattle(BattleType.ArenaDefend, mySingleton<MyNetManager>.Instance.arenaController.ChangeDefender);
		}
	}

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
		List<IGridDataHolder> targets = new List<IGridDataHolder>();
		foreach (t_arena_target target in mySingleton<MyArenaManager>.Instance.ArenaTargets)
		{
			targets.Add(new ArenaTargetData() { data = target });
		}
		Targets.SetData(targets);
		if (reset)
			Targets.ScrollableArea.Value = 0;
	}
}
