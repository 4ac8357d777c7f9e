/*
 * Lists the player's goods that have no LocateHero, filtered by tab, and shows a detail pane for
 * the clicked item. On activation, and whenever UpdateGoodsModule runs while the panel is active,
 * three steps run in order: RefreshList rebuilds _GoodsList from MyGoodsManager, UpdateList
 * filters it by the selected tab into _ContentList for the grid, and UpdateDetail reloads the open
 * detail by Id. A tab change only refilters the list. Clicking an item pushes it into the detail
 * pane. While active, the panel is registered with the tutorial manager as the Backpack activator.
 */
using System;

using System.Collections.Generic;

public class UIBackpack : UIPanelBase, ITutorialActivator, IGoodsModule
{
	public tk2dUIToggleButtonGroup TabGroup;
	public GridLayout Goods;
	public UIGoodsDetail Details;

	private GoodsType _CurrentType;
	private List<GoodsNode> _GoodsList = new List<GoodsNode>();
	/// <summary>
	/// Each tab index maps to this array, so its order must match the tab buttons. UpdateList also
	/// uses the entries after index 0 (All) as the whitelist for the All tab.
	/// </summary>
	private GoodsType[] _GoodsTypes = new GoodsType[] { GoodsType.All, GoodsType.Consumable, GoodsType.Equip, GoodsType.Fragments, GoodsType.Box};
	private List<IGridDataHolder> _ContentList = new List<IGridDataHolder>();

	protected override void _Awake()
	{
		base._Awake();
		TabGroup.OnChange += OnTabChange;
		Goods.OnItemClick += OnItemClick;
		Details.Reset();
	}

	protected override void _OnMaskClick()
	{
		base._OnMaskClick();

		Close();
	}

	protected override void _OnActived()
	{
		base._OnActived();
		RefreshList();
		UpdateList();
		UpdateDetail();

		mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
	}

    protected override void _OnDeactived()
    {
        base._OnDeactived();

        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
    }

	public void RefreshList()
	{
		_GoodsList.Clear();
		MyGoodsManager.Instance.ForEach(node =>
		{
			// Goods that have a LocateHero are left out, so they never reach the grid.
			if (node.LocateHero == null)
			{
				_GoodsList.Add(node);
			}
		});
		
		// The comparer sorts by descending TypeId. For nodes with TypeIds 100 and 200 it returns
		// 200 - 100 = 100, which places 200 first.
		_GoodsList.Sort(SortComparar);
	}

    private int SortComparar(IGridDataHolder x, IGridDataHolder y)
    {
        GoodsNode gx = x as GoodsNode;
        GoodsNode gy = y as GoodsNode;

        return gy.TypeId - gx.TypeId;
    }

    public void UpdateList()
	{
		_ContentList.Clear();
        _CurrentType = _GoodsTypes[TabGroup.SelectedIndex];
        foreach (var o in _GoodsList)
        {
            if (_CurrentType == GoodsType.All)
            {
                // Only an IndexOf above 0 passes, so All itself is excluded, and a type missing
                // from _GoodsTypes gives -1 and is dropped. The All tab therefore shows only
                // Consumable, Equip, Fragments and Box.
                if(Array.IndexOf(_GoodsTypes, o.Config.type) > 0)
                {
                    _ContentList.Add(o);
                }
            }
            else if(o.Config.type == _CurrentType)
            {
				_ContentList.Add(o);
            }
        }
		Goods.SetData(_ContentList);
	}

	public void SetDetail(GoodsNode goods)
	{
        Details.SetDetail(goods);
	}

	private void OnItemClick(UIGridItem item)
	{
		SetDetail((item as UIGoodsItem).GoodsData);
	}

    public void UpdateDetail()
    {
        if (Details.IsShow)
        {
            if (Details.Info == null)
            {
                Details.Hide();
            }
            else
            {
                GoodsNode info = MyGoodsManager.Instance.Get(Details.Info.Id);
                if (info == null)
                {
                    Details.Hide();
                }
                else
                {
                    Details.SetDetail(info);
                }
            }
        }
    }

    private void OnTabChange(tk2dUIToggleButtonGroup group)
    {
        UpdateList();
    }

    protected override void _OnDisable()
    {
		base._OnDisable();
    }

	public override void Dispose()
	{
        Details.Reset();
        // The list is emptied and the tab set to 0 before UpdateList runs, so the grid is refilled
        // from nothing under the All tab and ends up blank.
        _GoodsList = new List<GoodsNode>();
        TabGroup.SelectedIndex = 0;
		base.Dispose();
		UpdateList();
        Goods.ManualUpdate();
	}
	
	public void UpdateGoodsModule()
	{
		// An inactive panel skips the rebuild. _OnActived runs the same three steps in the same
		// order when the panel next opens.
		if (IsActived == false)
		{
			return;
		}
		RefreshList();
		UpdateList();
		UpdateDetail();
	}

	#region ITutorialActivator implementation
	public TutorialActivatorID ActivatorID {
		get { return TutorialActivatorID.Backpack; }
	}
	
	public bool ActiveTutorialUI (TutorialConfig config, TutorialEvent e)
	{
		// Needs config.items to hold at least two entries. The first trigger is registered only if
		// an Exp consumable is found in the grid. The second always targets the detail pane's
		// right button. An empty grid ends the tutorial and returns false.
		if (Goods.Items.Count > 0)
		{
			TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
			trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
			foreach (UIGoodsItem item in Goods.Items)
			{
				if(item.GoodsData.Config.type == GoodsType.Consumable && item.GoodsData.Config.subtype == (int)GoodsSubType.Consumable_Exp)
				{
					trigger.UIItem = item.UIItem;
					mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
					break;
				}
			}
			trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
			trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[1]);
			trigger.UIItem = Details.ButotnRight;
			mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
		}
		else
		{
			mySingleton<MyTutorialManager>.Instance.FinishTutorial();
			return false;
		}
		return true;
	}
	
	public void DeactiveTutorialUI ()
	{
	}
	#endregion

}
