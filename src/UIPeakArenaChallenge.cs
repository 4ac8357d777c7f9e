/*
 * Popup that lists up to three peak arena opponents. Opening it or pressing the change button asks
 * the server for new targets, and Refresh fills the grid from the manager's target list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;
using UnityEngine;
using proto;
using Misc.Core.Signals;

public class UIPeakArenaChallenge : UIPopBase
{
    public GridLayout ChallengeTargets;
    public tk2dUIItem ButtonChangeTargets;
    public tk2dUIItem ButtonClose;

    protected override void _Awake()
    {
        base._Awake();

        ButtonClose.OnClick += () => { Close(); };
        ButtonChangeTargets.OnClick += OnChangeTargets;
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
    }

    protected override void _OnActived()
    {
        base._OnActived();

        mySingleton<MyNetManager>.Instance.peakArenaController.ChangeTarget();
    }

    private void OnChangeTargets()
    {
        mySingleton<MyNetManager>.Instance.peakArenaController.ChangeTarget();
    }

    /// <summary>
    /// Picks up to three random targets without repeats by removing each chosen one from the
    /// returned list, which changes that list in place. It then pads with nulls so the grid always
    /// gets three slots, and a null list gives three nulls. For example, five targets give three
    /// picks and leave two in the list.
    /// </summary>
    public void Refresh()
    {
        List<t_peak_arena_target> targets = mySingleton<MyPeakArenaManager>.Instance.GetTargets();
        List<IGridDataHolder> slots = new List<IGridDataHolder>();
        if (targets == null)
        {
            slots.Add(null);
            slots.Add(null);
            slots.Add(null);
            ChallengeTargets.SetData(slots, null);
            return;
        }
        int index = 0;
        while (slots.Count < 3 && targets.Count > 0)
        {
            index = UnityEngine.Random.Range(0, targets.Count);
            slots.Add(new PeakArenaTargetData() { proto_data = targets[index] });
            targets.RemoveAt(index);
        }
        while (slots.Count < 3) slots.Add(null);
        ChallengeTargets.SetData(slots, null);
    }
}

/// <summary>
/// Wraps one opponent record so it can be placed in a grid slot.
/// </summary>
public class PeakArenaTargetData : IGridDataHolder
{
    public t_peak_arena_target proto_data;
}
