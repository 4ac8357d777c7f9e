/*
 * The same list-and-detail panel as the backpack, limited to the All, Equip and Fragments tabs,
 * with an extra button that opens the handbook UI. Opening the panel, or calling UpdateGoodsModule
 * while it is active, rebuilds the list of goods that have no LocateHero, filters it by tab into
 * the grid, then reloads the open detail by Id. Tab changes refilter the existing list, and
 * clicking an item feeds it to the detail pane. The handbook title is read from the language
 * manager once at wake. While active, the panel is registered as the Fragments tutorial activator.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIFragments : UIPanelBase, ITutorialActivator, IGoodsModule
{
	public tk2dUIToggleButtonGroup TabGroup;
	public GridLayout Goods;
	public UIGoodsDetail Details;
	public tk2dUIItem ButtonHandBook;
	public TextMesh HandBookTitle;

	private GoodsType _CurrentType;
	private List<GoodsNode> _GoodsList = new List<GoodsNode>();
	/// <summary>
	/// The order must follow the tab buttons. In the All tab, only Equip and Fragments pass the
	/// IndexOf check in UpdateList.
	/// </summary>
	private GoodsType[] _GoodsTypes = new GoodsType[] { GoodsType.All, GoodsType.Equip, GoodsType.Fragments};
	private List<IGridDataHolder> _ContentList = new List<IGridDataHolder>();

	protected override void _Awake()
	{
		base._Awake();
		TabGroup.OnChange += OnTabChange;
		Goods.OnItemClick += OnItemClick;
		Details.Reset();

		ButtonHandBook.OnClick += OnButtonHandBookClick;

		HandBookTitle.text = mySingleton<MyLanguageManager>.Instance.GetSysText ("handbook_title");
	}

	void OnButtonHandBookClick ()
	{
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HandBook);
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
			if (node.LocateHero == null)
			{
				_GoodsList.Add(node);
			}
		});
		
		// Sorts by descending TypeId, so an item with TypeId 300 comes before one with TypeId 120.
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
                // Index 0 is All itself, and a type missing from the array gives -1. A Consumable
                // or Box item is therefore hidden even in the All tab.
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
	
	/// <summary>
	/// Reloads the item shown in the detail pane by Id. If the pane has no item, or its item is
	/// gone, it closes.
	/// </summary>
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
		// The tab is set to 0 and the list emptied before UpdateList, so the grid is empty after
		// disposal.
		_GoodsList = new List<GoodsNode>();
		TabGroup.SelectedIndex = 0;
		base.Dispose();
		UpdateList();
		Goods.ManualUpdate();
	}
	
	public void UpdateGoodsModule()
	{
		// Does nothing while the panel is inactive. Activation repeats these three steps in the
		// same order.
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
		get { return TutorialActivatorID.Fragments; }
	}
	
	public bool ActiveTutorialUI (TutorialConfig config, TutorialEvent e)
	{
		// Needs config.items to have two entries. If the grid has items, the first trigger targets
		// the first grid cell, the second targets the detail pane's right button, and the method
		// returns true. If the grid is empty, it calls DelayRefresh(2) on the tutorial manager and
		// returns false.
		if (Goods.Items.Count > 0)
		{
			TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
			trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
			trigger.UIItem = (Goods.Items[0] as UIGoodsItem).UIItem;
			mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
		}
		else
		{
			mySingleton<MyTutorialManager>.Instance.DelayRefresh(2);
			return false;
		}
		TutorialTrigger_UI trigger2 = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
		trigger2.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[1]);
		trigger2.UIItem = Details.ButotnRight;
		mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger2);
		return true;
	}
	
	public void DeactiveTutorialUI ()
	{
	}
	#endregion
}
