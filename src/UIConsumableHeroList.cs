/*
 * Popup that lists the player's heroes as targets for one goods item. SetGoodsInfo must run before
 * Refresh does anything. It keeps a clone whose Number drops as list items record uses through
 * SetUsedCount, while per-hero counts collect in _countDic. Consumable uses are not sent while the
 * popup is open: Dispose sends one use request for every hero with a positive count, then clears
 * the counts and the grid. Instance points at the active popup so grid items can reach it, and the
 * tutorial hooks register triggers on a list item and the close button.
 */
using System;
using System.Collections.Generic;

using proto;


using UnityEngine;


public class UIConsumableHerolist : UIPopBase, ITutorialActivator , IHeroModule {

    /// <summary>
    /// Set on activation and cleared on deactivation; list items reach the goods and counts through
    /// it.
    /// </summary>
    public static UIConsumableHerolist Instance;

    [SerializeField] public GridLayout Content;
    [SerializeField] public tk2dUIItem ButtonClose;
    [SerializeField] public GameObject Masks;
	[SerializeField] public tk2dUIToggleButtonGroup TabButton;

    private GoodsNode _goodsInfo;
    private GoodsNode _oldGoodsInfo;
    private Dictionary<int, HeroInfo> _heroDic;
    /// <summary>
    /// Maps hero id to the number of uses chosen so far while the popup is open.
    /// </summary>
    private readonly Dictionary<int, int> _countDic=new Dictionary<int, int>();

    private readonly List<IGridDataHolder> _herolist = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        ButtonClose.OnClick += OnCloseClick;
        var items = Masks.GetComponentsInChildren<tk2dUIItem>();
        foreach (tk2dUIItem item in items)
        {
            // Every clickable item under Masks closes the popup.
            item.OnClick += Close;
        }
		TabButton.OnChange += OnTabChanged;
    }

	private void OnTabChanged(tk2dUIToggleButtonGroup obj)
	{
		Refresh();
	}



    protected override void _OnActived()
    {
        base._OnActived();
        Instance = this;
		Refresh();
        mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
    }
	protected override void _OnDeactived()
	{
		base._OnDeactived();
		Instance = null;
        mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
	}
    public override void Dispose()
    {
        base.Dispose();
        var enumerator = _countDic.GetEnumerator();
        
        // One request carries every hero whose count is above zero, and it is sent even when no
        // hero has one.
        proto.m_goods_use_tos req = new proto.m_goods_use_tos();

        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value > 0)
            {
                req.goods_list.Add(new proto.t_goods_use_one
                {
                    goods_id = _goodsInfo.Id,
                    hero_id = enumerator.Current.Key,
                    num = enumerator.Current.Value
                });
            }
        }
        mySingleton<MyNetManager>.Instance.goodsController.UseGoodsConsumables(req);
        _countDic.Clear();
        _herolist.Clear();
        Content.ScrollableArea.Value = 0;
        Content.SetData(_herolist, null);
		// The handler is detached while the tab is reset to 0, so the reset does not trigger a
		// Refresh during disposal.
		TabButton.OnChange -= OnTabChanged;
		TabButton.SelectedIndex = 0;
		TabButton.OnChange += OnTabChanged;
    }

    private void OnCloseClick()
    {
        Close();
    }

    public void SetGoodsInfo(GoodsNode goods)
    {
        _oldGoodsInfo = goods;
        // Working on a clone leaves the caller's node, kept in _oldGoodsInfo, unchanged while
        // Number is reduced locally.
        _goodsInfo = goods.Clone();
    }

    public GoodsNode GoodsInfo
    {
        get { return _goodsInfo; }
    }

    public void SetUsedCount(int heroId,int count)
    {
        int oldValue = 0;
        _countDic.TryGetValue(heroId, out oldValue);
        // Only the difference from the previous count is taken from stock. With Number 10, old
        // count 2 and new count 5, Number becomes 7; lowering the count to 1 afterwards gives back
        // 4.
        _goodsInfo.Number -= count - oldValue;
        _countDic[heroId] = count;
    }

    public int GetUsedCount(int heroId)
    {
        int oldValue = 0;
        _countDic.TryGetValue(heroId, out oldValue);
        return oldValue;
    }

    
    
    

    public void Refresh()
    {
        // Without goods info there is nothing to filter against, so the grid is left as it is.
        if (_goodsInfo == null)
        {
            return;
        }
        _herolist.Clear();
        _heroDic = mySingleton<MyHeroManager>.Instance.GetHeroList();
        var enumerator = _heroDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.heroData != null)
            {
				// Tab 0 shows all heroes; any other tab keeps only heroes whose config row equals
				// the tab index. Heroes without heroData, and the hero matching the goods' HeroID,
				// are left out.
				if(TabButton.SelectedIndex > 0)
				{
					if(TabButton.SelectedIndex != enumerator.Current.Value.heroConfig.row)
					{
						continue;
					}
				}
                if (enumerator.Current.Value.id==_goodsInfo.HeroID)
                {
                    continue;
                }
                _herolist.Add(enumerator.Current.Value);
            }
        }
        Content.ScrollableArea.Value = 0;
        // Refresh adds only heroes with heroData, so the comparer's first branch orders the list
        // by level descending, then config id ascending.
        _herolist.Sort(CompararHeroes);
        Content.SetData(_herolist, null);
    }

    private int CompararHeroes(IGridDataHolder hx, IGridDataHolder hy)
    {
        HeroInfo x = hx as HeroInfo;
        HeroInfo y = hy as HeroInfo;

        int compare = -1;
        
        if (x.heroData != null && y.heroData != null)
        {
            // With levels 10 and 7 the result is -3, so the level 10 hero sorts first.
            compare = y.heroData.level - x.heroData.level;
            if (compare == 0)
            {
                compare = x.heroConfig.id - y.heroConfig.id;
            }
        }
        else if (y.heroData == null && x.heroData == null)
        {
            compare = y.MaterialCurrent - x.MaterialCurrent;
            if (compare == 0)
            {
                compare = x.heroConfig.id - y.heroConfig.id;
            }
        }
        else if (y.heroData == null)
        {
            compare = 1;
        }
        return compare;
    }

    #region  Tutorial
    public void UpdateHeroModule()
    {
        Refresh();
    }

    public TutorialActivatorID ActivatorID
    {
        get { return TutorialActivatorID.ConsumableHerolist; }
    }

    public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
    {
        try
        {
            TutorialTrigger_UI trigger;
            // For consumables, the lowest-level hero among the grid items gets the first trigger
            // and the close button gets the second. Otherwise the first grid item gets the only
            // trigger.
            if (Instance.GoodsInfo.Config.type == GoodsType.Consumable)
            {
                UIConsumeableHeroListItem item = null;
                var enumerator = Content.Items.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (item == null || (enumerator.Current as UIConsumeableHeroListItem).Hero.heroData.level < item.Hero.heroData.level)
                    {
                        item = enumerator.Current as UIConsumeableHeroListItem;
                    }
                }
                enumerator.Dispose();
                trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
                trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
                trigger.UIItem = item.UIItem;
                mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);

                trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
                trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[1]);
                trigger.UIItem = ButtonClose;
                mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
            }
            else
            {
                trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
                trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
                trigger.UIItem = (Content.Items[0] as UIConsumeableHeroListItem).UIItem;
                mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
            }
        }
        catch (Exception)
        {
            // Any exception while picking items or configs ends the tutorial. The method reports
            // true either way.
            mySingleton<MyTutorialManager>.Instance.FinishTutorial();
        }
        
        return true;
    }

    public void DeactiveTutorialUI()
    {
        
    }
    #endregion
}
