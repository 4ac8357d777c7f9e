/*
 * Runs the to-do list popup: a grid of tasks from the to-do list manager, plus an activity
 * progress bar with milestone rewards. Activation refreshes the grid, registers with the tutorial
 * manager when there are tasks and asks the server for the activity state. SetProTree then applies
 * that state to the bar, reward icons and claim button, and deactivation unregisters from
 * tutorials.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// Pairs a milestone config with the flag that decides whether its reward icon is shown unmasked.
/// </summary>
public class TodoAwardListData
{
    public TodoAwardListConfig data;
    public bool enabled;
}
public class UIToDoList : UIPopBase, ITutorialActivator,ITodolistModule
{
	public GridLayout Content;
	public tk2dUIItem ButtonClose;

    public tk2dUIProgressBar ProBar;
    
    public TextMesh[] Score;
    public UIGuildWarBestGoodsItem[] Goods;
    public tk2dUIItem AwardBtn;
    public TextMesh TotalScore;
    /// <summary>
    /// Points at the manager's ConfigAward dictionary, whose keys SetProTree treats as consecutive
    /// milestone ids.
    /// </summary>
    private Dictionary<int, TodoAwardListData> _configAward;

	protected override void _Awake()
    {
        base._Awake();
        AwardBtn.OnClick += AwardBtn_OnClick;
		ButtonClose.OnClick += Close;
    }

    void AwardBtn_OnClick()
    {
        mySingleton<MyNetManager>.Instance.todolistController.GetActivityAward();
    }
    List<IGridDataHolder> _dataList = new List<IGridDataHolder>();

    protected override void _OnActived()
    {
        base._OnActived();

        UpdateList();

		// Only a non-empty list is offered to the tutorial system, since ActiveTutorialUI works on
		// the first item.
		if (_dataList.Count > 0)
		{
			mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
		}

        mySingleton<MyNetManager>.Instance.todolistController.GetActivityState();
    }

	
	protected override void _SetShowComplete()
	{
		base._SetShowComplete();
	}

	protected override void _OnDeactived()
	{
		base._OnDeactived();

		mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
	}

	public void UpdateList()
	{
		// The manager fills the shared list, and the grid is scrolled back to the top.
		mySingleton<MyTodolistManager>.Instance.GetListHolders(_dataList);
		Content.SetData(_dataList);
		Content.ScrollableArea.Value = 0f;
	}

	public override void Dispose()
	{
		base.Dispose();

		Content.Clear();
	}

    public void UpdateTodolistModule()
    {
        UpdateList();
    }
	#region ITutorialActivator 实现

	public TutorialActivatorID ActivatorID
	{
		get { return TutorialActivatorID.Todolist; }
	}

	public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        // With no items nothing happens; a first item in state 1 gets a tutorial trigger on its UI
        // item, and any other state ends the tutorial. True is returned in every case.
        if (Content.Items.Count > 0)
        {
            if ((Content.Items[0] as UITodolistItem).Data.data.state == 1)
            {
                Content.ScrollableArea.Value = 0f;
                Content.Refresh(); 
                TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
                trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
                trigger.UIItem = (Content.Items[0] as UITodolistItem).UIItem;
                mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
            }
            else
            {
                mySingleton<MyTutorialManager>.Instance.FinishTutorial();
            }
        }
		return true;
	}

	public void DeactiveTutorialUI()
	{
	}
    #endregion
    public void SetProTree(t_daily_activity_state state)
    {
        _configAward = mySingleton<MyTodolistManager>.Instance.ConfigAward;
        TotalScore.text = state.act_value.ToString();
        int MaxId = 0;
        // Every id in award_id_list must be a key of the dictionary; each gets its icon masked,
        // and the largest becomes MaxId, which stays 0 for an empty list so the next milestone is
        // id 1.
        foreach (int id in state.award_id_list)
        {
            _configAward[id].enabled = false;
            if (id > MaxId)
                MaxId = id;
        }
        TodoAwardListData next = null;
        // The next milestone is MaxId + 1; if there is none the button hides.
        if (_configAward.TryGetValue(MaxId + 1, out next))
        {
            if (next.data.activity <= state.act_value)
            {
                AwardBtn.gameObject.SetActive(true);
            }
            else
            {
                AwardBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            AwardBtn.gameObject.SetActive(false);
        }
        int i = 0;
        float progress = 0f;
        // Goods and Score are indexed by visit count, so each needs at least as many entries as
        // the dictionary.
        foreach (KeyValuePair<int, TodoAwardListData> tla in _configAward)
        {
            GoodsNode node = new GoodsNode().Init(
                1,
                tla.Value.data.goods_tid,
                tla.Value.data.goods_num,
                0,
                1,
                0,
                MyGoodsManager.Instance.GetGoodsConfig(tla.Value.data.goods_tid),
                -1
            );
            Goods[i].SetData(node);
            if (tla.Value.enabled == false)
                Goods[i].ShowMask();
            else
                Goods[i].HideMask();
            // Milestone 1 fills up to 0.2 of the bar in proportion to act_value; e.g. activity 20
            // and act_value 10 add 0.1.
            if (tla.Value.data.id == 1)
            {
                if (state.act_value < tla.Value.data.activity)
                {
                    progress += 0.2f / (float)(tla.Value.data.activity) * (float)state.act_value;
                }
                else
                {
                    progress += 0.2f;
                }
            }
            else
            {
                // Later milestones fill up to 0.18 across the gap from the previous milestone,
                // whose key id - 1 must exist; e.g. 20 to 50 with act_value 35 adds 0.18/30*15 =
                // 0.09, and nothing at or below the previous milestone.
                if (state.act_value < tla.Value.data.activity)
                {
                    int apply = state.act_value - _configAward[tla.Value.data.id - 1].data.activity;
                    if (apply > 0)
                        progress += 0.18f / (float)(tla.Value.data.activity - _configAward[tla.Value.data.id - 1].data.activity) * (float)apply;
                }
                else
                {
                    progress += 0.18f;
                }
            }
            ProBar.Value = progress;
            Score[i].text = tla.Value.data.activity.ToString();
            i++;
        }
    }
}
