/*
 * Drives the peak arena main panel: it reads rank, defence teams, awards and challenge counts from
 * MyPeakArenaManager and sends every change through peakArenaController network calls instead of
 * editing state here. UpdateArenaState refreshes the panel and runs on activation and when the
 * cooldown counter ends. It first opens the defence setup if no defence exists, then applies
 * switch mode, then fills the three defender grids and picks one of three challenge states. The
 * switch toggle sets _isSwitching, which CheckSwitchState reads to swap the team labels for
 * reorder arrows; those arrows swap neighbouring teams and submit the whole list. Closing the
 * panel clears switch mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Holoville.HOTween;
using UnityEngine;
using proto;
using Misc.Core.Signals;

public class UIPeakArena : UIPanelBase
{
    /// <summary>
    /// One grid per defence team, indexed 0 to 2 in the same order as the defender list from the
    /// manager.
    /// </summary>
    public GridLayout[] Defenders;
    /// <summary>
    /// Up arrows, one per team; OnSwitchUp finds the pressed one by its position in this array, and
    /// index 0 is hidden in switch mode because the first team has nothing above it.
    /// </summary>
    public tk2dUIItem[] SwitchButtonsUp;
    /// <summary>
    /// Down arrows, one per team; index 2 is hidden in switch mode because the last team has
    /// nothing below it.
    /// </summary>
    public tk2dUIItem[] SwitchButtonsDown;
    public GameObject DefenderSwitchButtons;
    public GameObject DefenderLabels;
    public tk2dUIItem ButtonChangeDefender;

    public tk2dTextMesh TextRank;

    public tk2dUIItem ButtonRules;
    public tk2dUIItem ButtonRank;
    public tk2dUIItem ButtonRecord;
    public tk2dUIItem ButtonExchange;
    public tk2dUIItem ButtonTimeReset;
    public tk2dUIItem ButtonTimesReset;
    public tk2dUIItem ButtonGetAward;
    public tk2dUIItem ButtonChallenge;

    public tk2dUIToggleButton ToggleSwitch;
    public GameObject TimeLeft;
    public GameObject TimeLeft_Notimes;
    public TextMesh VipTint;
    public TextMesh TimesLeft;
    public TextMesh Cost_Notimes;
    public tk2dUIItem ButtonReset_Notimes;
    public UITimerCounter Counter;
    public TextMesh Cost;
    public tk2dUIItem ButtonReset;

    public FloatingTips PrefabArenaPlayerTip;
    public TextMesh AwardPerHour;
    public TextMesh TotalAwards;

    List<IGridDataHolder> _challengeTargets;
    int _lastRank;

    /// <summary>
    /// The colour Cost has in the scene, kept so both cost labels can go back to it after being
    /// tinted as unaffordable.
    /// </summary>
    Color _costNormalColor;

    FloatingTips _playerTip;

    /// <summary>
    /// True while the reorder toggle is on; cleared on close so the panel reopens showing labels.
    /// </summary>
    bool _isSwitching;

    protected override void _Awake()
    {
        ButtonChangeDefender.OnClickUIItem += OnButtonItemClick;

        ButtonRules.OnClickUIItem += OnButtonItemClick;
        ButtonRank.OnClickUIItem += OnButtonItemClick;
        ButtonRecord.OnClickUIItem += OnButtonItemClick;
        ButtonExchange.OnClickUIItem += OnButtonItemClick;
        ButtonTimeReset.OnClickUIItem += OnButtonItemClick;
        ButtonTimesReset.OnClickUIItem += OnButtonItemClick;
        ButtonChallenge.OnClickUIItem += OnButtonItemClick;
        ButtonGetAward.OnClickUIItem += OnButtonItemClick;

        ToggleSwitch.OnToggle += OnSwitchToggle;

        _costNormalColor = Cost.color;

        // A single tip instance is reused by OnChallengeClick; it is parented at the panel origin
        // and stays hidden until a target is clicked.
        _playerTip = Instantiate(PrefabArenaPlayerTip) as ArenaPlayerTips;
        _playerTip.transform.parent = transform;
        _playerTip.transform.localPosition = Vector3.zero;
        _playerTip.Hide();

        // Finds the VIP level that unlocks the arena cooldown reset to fill the hint text; if none
        // is found the text keeps its authored value. The hint starts hidden and only
        // UpdateArenaState shows it.
        VipConfig config = mySingleton<MyChargeManager>.Instance.GetVipConfigForFunc("reset_arena_cd_times",1);
        if (config != null)
        {
            VipTint.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("vip_tint_arenacd"), config.level);
        }
        VipTint.gameObject.SetActive(false);
        Counter.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("arenalabel_countdown");

        // Each set of three arrows shares one handler, which tells the buttons apart by their
        // index in the array.
        SwitchButtonsUp[0].OnClickUIItem += OnSwitchUp;
        SwitchButtonsUp[1].OnClickUIItem += OnSwitchUp;
        SwitchButtonsUp[2].OnClickUIItem += OnSwitchUp;
        SwitchButtonsDown[0].OnClickUIItem += OnSwitchDown;
        SwitchButtonsDown[1].OnClickUIItem += OnSwitchDown;
        SwitchButtonsDown[2].OnClickUIItem += OnSwitchDown;
    }

    private void OnSwitchToggle(tk2dUIToggleButton obj)
    {
        // The toggle state is copied before CheckSwitchState reads it.
        _isSwitching = obj.IsOn;
        CheckSwitchState();
    }

    /// <summary>
    /// Moves a team one slot earlier by swapping it with the team above, on a copy of the defender
    /// list, and sends the copy as the new defence. For example, up on team 2 turns [A,B,C] into
    /// [A,C,B]. Index 0, or a button not in the array (index -1), matches no case, leaves result
    /// null and sends nothing.
    /// </summary>
    private void OnSwitchUp(tk2dUIItem obj)
    {
        int index = Array.IndexOf(SwitchButtonsUp, obj);

        List<t_peak_arena_formation_hero_id> origin = mySingleton<MyPeakArenaManager>.Instance.GetDefenderList();
        List<t_peak_arena_formation_hero_id> result = null;
        if (origin == null) return;

        t_peak_arena_formation_hero_id lastField;
        switch (index)
        {
            case 1:
                // A copy is swapped so the list held by the manager is not changed here.
                result = new List<t_peak_arena_formation_hero_id>(origin);
                lastField = result[0];
                result[0] = result[1];
                result[1] = lastField;
                break;
            case 2:
                result = new List<t_peak_arena_formation_hero_id>(origin);
                lastField = result[1];
                result[1] = result[2];
                result[2] = lastField;
                break;
        }
        if (result != null) mySingleton<MyNetManager>.Instance.peakArenaController.ChangeDefender(result);
    }

    /// <summary>
    /// Mirror of OnSwitchUp that swaps a team with the one after it. For example, down on team 0
    /// turns [A,B,C] into [B,A,C]; index 2 has no case and sends nothing.
    /// </summary>
    private void OnSwitchDown(tk2dUIItem obj)
    {
        int index = Array.IndexOf(SwitchButtonsDown, obj);

        List<t_peak_arena_formation_hero_id> origin = mySingleton<MyPeakArenaManager>.Instance.GetDefenderList();
        List<t_peak_arena_formation_hero_id> result = null;
        if (origin == null) return;

        t_peak_arena_formation_hero_id lastField;
        switch (index)
        {
            case 0:
                result = new List<t_peak_arena_formation_hero_id>(origin);
                lastField = result[1];
                result[1] = result[0];
                result[0] = lastField;
                break;
            case 1:
                result = new List<t_peak_arena_formation_hero_id>(origin);
                result = new List<t_peak_arena_formation_hero_id>(origin);
                lastField = result[2];
                result[2] = result[1];
                result[1] = lastField;
                break;
        }
        if (result != null) mySingleton<MyNetManager>.Instance.peakArenaController.ChangeDefender(result);
    }

    /// <summary>
    /// In switch mode it shows the arrow group and hides the labels. The two outer arrows are
    /// hidden because they have no neighbour to swap with. Visibility of the inner arrows is set by
    /// UpdateArenaState from the team count.
    /// </summary>
    public void CheckSwitchState()
    {
        if (_isSwitching)
        {
            DefenderSwitchButtons.SetActive(true);
            DefenderLabels.SetActive(false);
            SwitchButtonsUp[0].gameObject.SetActive(false);
            SwitchButtonsDown[2].gameObject.SetActive(false);
        }
        else
        {
            DefenderSwitchButtons.SetActive(false);
            DefenderLabels.SetActive(true);
        }
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
        Close();
    }
    /// <summary>
    /// Each activation refreshes the whole panel from the manager.
    /// </summary>
    protected override void _OnActived()
    {
        UpdateArenaState();
    }
    protected override void _SetShow()
    {
        base._SetShow();
    }

    protected override void _SetClose()
    {
        base._SetClose();
        // Switch mode is cleared on close so the next open starts in label mode.
        _isSwitching = false;
        ToggleSwitch.IsOn = false;
    }

    /// <summary>
    /// Builds tip data from a clicked target's record and shows the shared player tip. Heroes are
    /// copied into HeroBaseData, with config looked up by template id, and sorted by config seq in
    /// ascending order. When either hero of a pair has no config, that pair is ordered by id. The
    /// target's force value is what the tip shows as score.
    /// </summary>
    private void OnChallengeClick(UIGridItem obj)
    {
        UIArenaTargetItem item = obj as UIArenaTargetItem;

        ArenaPlayerTipData data = new ArenaPlayerTipData()
        {
            id = item.Data.data.player_id,
            nick = item.Data.data.nick,
            avatar = item.Data.data.avatar,
            level = item.Data.data.level,
            rank = item.Data.data.rank,
            succ_times = item.Data.data.succ_times,
            score = item.Data.data.force,
            guild_name = item.Data.data.guild_name,
            heroes = new List<IGridDataHolder>()
        };

        foreach (var hero in item.Data.data.heros)
        {
            data.heroes.Add(new HeroBaseData()
            {
                color = (HeroColor)hero.color,
                id = hero.hero_id,
                tid = hero.hero_tid,
                level = hero.level,
                star = hero.star,
                config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero.hero_tid)
            });
        }
        data.heroes.Sort((x, y) =>
        {
            HeroBaseData hx = x as HeroBaseData;
            HeroBaseData hy = y as HeroBaseData;
            if (hx.config != null && hy.config != null) return hx.config.seq - hy.config.seq;
            else return hx.id - hy.id;
        });

        _playerTip.Show();
        _playerTip.SetData(data);
    }

    /// <summary>
    /// A single dispatcher for all panel buttons, which it matches by reference. The two reset
    /// buttons ask for confirmation in a message box that shows the gold cost, and only call the
    /// server on OK.
    /// </summary>
    void OnButtonItemClick(tk2dUIItem item)
    {
        if (item == ButtonChangeDefender)
        {
            // The manager's formation data is refreshed before the embattle screen opens for the
            // three defence slots.
            mySingleton<MyPeakArenaManager>.Instance.RefreshFormation();
            UIPeakArenaEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaEmbattle, 0) as UIPeakArenaEmbattle;
            embattle.SetEmbattle(
                new BattleType[]{
                    BattleType.PeakArena_Defend_1,
                    BattleType.PeakArena_Defend_2,
                    BattleType.PeakArena_Defend_3
                },
                delegate(int[][] heroes)
                {
                    // Turns each slot's id array into one formation entry and drops zero ids,
                    // which mark empty seats. It logs every id it keeps with its hero name, then
                    // sends all slots in one call and closes the embattle screen.
                    List<t_peak_arena_formation_hero_id> res = new List<t_peak_arena_formation_hero_id>(heroes.Length);
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < heroes.Length; i++)
                    {
                        int[] ids = heroes[i];
                        res.Add(new t_peak_arena_formation_hero_id());
                        foreach (int hid in ids)
                        {
                            if (hid == 0) continue;
                            res[i].hero_id.Add(hid);
                            // The hero's heroConfig is read without a check, so getHeroInfo has to
                            // return info for every nonzero id submitted.
                            sb.Append(hid.ToString() + "(" + mySingleton<MyHeroManager>.Instance.getHeroInfo(hid).heroConfig.name + ") ");
                        }
                        sb.AppendLine();
                    }
                    Debug.Log(sb.ToString());
                    mySingleton<MyNetManager>.Instance.peakArenaController.ChangeDefender(res);
                    embattle.Close();
                }
            );
        }
        else if (item == ButtonRules)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ArenaIntro, 0);
        }
        else if (item == ButtonRank)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaRank, 0);
        }
        else if (item == ButtonRecord)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaRecord, 0);
        }
        else if (item == ButtonExchange)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ShopTabbed, 3);
        }
        else if (item == ButtonTimeReset)
        {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(
                string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_resettime"), mySingleton<MyPeakArenaManager>.Instance.GetTimeResetCost()),
                UIMessageBoxType.OkCancel,
                delegate(UIMessageBoxConfirmType type)
                {
                    // Only the OK answer resets the cooldown; cancel does nothing.
                    if (type == UIMessageBoxConfirmType.OK) mySingleton<MyNetManager>.Instance.peakArenaController.ChallengeTimeReset();
                }, 0f);
        }
        else if (item == ButtonTimesReset)
        {
            // Same confirmation flow for buying back challenge attempts, priced by
            // GetTimesResetCost.
            mySingleton<MyUIManager>.Instance.ShowMessageBox(
                string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_resettimes"), mySingleton<MyPeakArenaManager>.Instance.GetTimesResetCost()),
                UIMessageBoxType.OkCancel,
                delegate(UIMessageBoxConfirmType type)
                {
                    if (type == UIMessageBoxConfirmType.OK) mySingleton<MyNetManager>.Instance.peakArenaController.ChallengeTimesReset();
                }, 0f);
        }
        else if (item == ButtonChallenge)
        {
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaChallenge, 0);
        }
        else if (item == ButtonGetAward)
        {
            mySingleton<MyNetManager>.Instance.peakArenaController.GetRankAward();
        }
    }

    /// <summary>
    /// Runs when the countdown ends, so the panel moves back to the available state without being
    /// reopened.
    /// </summary>
    void OnCounterDown(object param)
    {
        UpdateArenaState();
    }

    /// <summary>
    /// If the defence list exists but is empty, or every team holds only zero ids, it opens the
    /// embattle screen for all three defence slots and submits the result. A null list skips this
    /// check entirely. Unlike the change-defender button, it passes ids with zeros kept.
    /// </summary>
    private void CheckDefend()
    {
        List<t_peak_arena_formation_hero_id> defender = mySingleton<MyPeakArenaManager>.Instance.GetDefenderList();
        if (defender != null)
        {
            // TrueForAll returns true on an empty list, so a team with no ids counts as empty. For
            // example, teams [0,0,0], [] and [0] all pass, and the setup opens.
            if (defender.Count == 0 || defender.TrueForAll((idlist) => { return idlist.hero_id.TrueForAll((id) => { return id == 0; }); }))
            {
                UIPeakArenaEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaEmbattle, 0) as UIPeakArenaEmbattle;
                embattle.SetEmbattle(
                    new BattleType[]{
                        BattleType.PeakArena_Defend_1,
                        BattleType.PeakArena_Defend_2,
                        BattleType.PeakArena_Defend_3
                    },
                    delegate(int[][] heroes)
                    {
                        List<t_peak_arena_formation_hero_id> res = new List<t_peak_arena_formation_hero_id>(heroes.Length);
                        for (int i = 0; i < heroes.Length; i++)
                        {
                            int[] ids = heroes[i];
                            res.Add(new t_peak_arena_formation_hero_id());
                            res[i].hero_id.AddRange(ids);
                        }
                        mySingleton<MyNetManager>.Instance.peakArenaController.ChangeDefender(res);
                        embattle.Close();
                    }
                );
            }
        }
        
    }
    /// <summary>
    /// CheckDefend and CheckSwitchState run first. The arrow visibility set further down then
    /// decides the inner arrows from the team count, on top of what CheckSwitchState set.
    /// </summary>
    public void UpdateArenaState()
    {
        CheckDefend();
        CheckSwitchState();

        TextRank.text = mySingleton<MyPeakArenaManager>.Instance.Rank.ToString();
        // A null result becomes an empty array, so every grid below gets an empty list.
        List<IGridDataHolder>[] defenders = mySingleton<MyPeakArenaManager>.Instance.GetDefenderHeroes() ?? new List<IGridDataHolder>[0];
        foreach (var def in defenders)
        {
            // Sorts each team in place by heroConfig.seq, highest first. For example, seq values
            // 5, 2 and 9 end up as 9, 5, 2.
            def.Sort((x, y) => 
            {
                HeroInfo ix = x as HeroInfo;
                HeroInfo iy = y as HeroInfo;
                if (ix == null || iy == null)
                {
                    if (iy != null && ix == null) return -1;
                    else return 0;
                }
                return iy.heroConfig.seq - ix.heroConfig.seq;
            });
        }

        // Each grid gets its team, or an empty list if that team is missing. Arrows that would
        // swap toward a missing team are hidden: with two teams, down on team 1 and up on team 2
        // stay hidden.
        Defenders[0].SetData(defenders.Length > 0 ? defenders[0] : new List<IGridDataHolder>(), null);
        Defenders[0].ManualUpdate();
        SwitchButtonsDown[0].gameObject.SetActive(defenders.Length > 1);
        Defenders[1].SetData(defenders.Length > 1 ? defenders[1] : new List<IGridDataHolder>(), null);
        Defenders[1].ManualUpdate();
        SwitchButtonsUp[1].gameObject.SetActive(defenders.Length > 1);
        SwitchButtonsDown[1].gameObject.SetActive(defenders.Length > 2);
        Defenders[2].SetData(defenders.Length > 2 ? defenders[2] : new List<IGridDataHolder>(), null);
        Defenders[2].ManualUpdate();
        SwitchButtonsUp[2].gameObject.SetActive(defenders.Length > 2);

        // The hourly award of the player's rank band, and the awards gathered so far.
        AwardPerHour.text = mySingleton<MyPeakArenaManager>.Instance.GetPeakArenaAward().ToString();
        TotalAwards.text = mySingleton<MyPeakArenaManager>.Instance.TotalAwards.ToString();
        // Shown as remaining over maximum, for example 3/5.
        TimesLeft.text = mySingleton<MyPeakArenaManager>.Instance.TimesLeft + "/" + mySingleton<MyPeakArenaManager>.Instance.MAX_CHALLENGE_TIMES;

        VipTint.gameObject.SetActive(false);
        // Three exclusive states: a challenge is available now, the player is on cooldown with
        // attempts left, or no attempts remain. Each state shows one group and, where it applies,
        // a reset cost.
        if (mySingleton<MyPeakArenaManager>.Instance.ChallengeAvailable)
        {
            TimeLeft.SetActive(false);
            TimeLeft_Notimes.SetActive(false);
            ButtonChallenge.gameObject.SetActive(true);

            // The VIP hint appears only when the player's current VIP level grants zero cooldown
            // resets.
            VipConfig config = mySingleton<MyChargeManager>.Instance.GetVipConfig(mySingleton<PlayerInfo>.Instance.vip_level);
            if (config != null && config.reset_arena_cd_times == 0)
                VipTint.gameObject.SetActive(true);
        }
        else if (mySingleton<MyPeakArenaManager>.Instance.TimesLeft > 0)
        {
            // Counts down from NextChallengeTime minus the current server time and calls
            // OnCounterDown at zero, which refreshes the panel again.
            Counter.StartCountDown(mySingleton<MyPeakArenaManager>.Instance.NextChallengeTime - ServerTime.Time, 0, OnCounterDown, null);
            TimeLeft.SetActive(true);
            TimeLeft_Notimes.SetActive(false);
            ButtonChallenge.gameObject.SetActive(false);

            int resetCost = mySingleton<MyPeakArenaManager>.Instance.GetTimeResetCost();
            // The cost is tinted unavailable only when it exceeds the player's gold; equal gold
            // counts as affordable.
            Cost.color = resetCost <= mySingleton<PlayerInfo>.Instance.gold ? _costNormalColor : mySingleton<MyUIManager>.Instance.ColorCostUnavail;
            Cost.text = resetCost.ToString();
        }
        else
        {
            // No attempts remain, so the attempt reset cost is shown with the same affordability
            // colouring.
            int timesResetCost = mySingleton<MyPeakArenaManager>.Instance.GetTimesResetCost();
            Cost_Notimes.color = timesResetCost <= mySingleton<PlayerInfo>.Instance.gold ? _costNormalColor : mySingleton<MyUIManager>.Instance.ColorCostUnavail;
            Cost_Notimes.text = timesResetCost.ToString();

            TimeLeft.SetActive(false);
            TimeLeft_Notimes.SetActive(true);
            ButtonChallenge.gameObject.SetActive(false);
        }
    }
}
