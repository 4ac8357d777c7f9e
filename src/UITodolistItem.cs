/*
 * Renders one to-do task in the list grid: name, description, activity points, progress count,
 * completed or uncompleted background, icon and a row of award items built from prefabs. Clicking
 * the item claims a task in state 1 through the to-do list controller, while the button opens the
 * task's module screen and selects its tab. The monthly card task, config id 10, is handled
 * specially in both the button text and the click, keyed on three days in seconds past the card's
 * end time.
 */
using proto;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class UITodolistItem : UIGridItem
{
    public tk2dBaseSprite Back_Completed;
    public tk2dBaseSprite Back_Uncompleted;
    public tk2dSprite Icon;
    public TextMesh TaskName;
    public TextMesh TaskDesc;
    public TextMesh TaskAwards;
    public TextMesh TaskCount;
    public tk2dUIItem UIItem;
    public TextMesh Act_value;
    public UIAwardItems Prefab_Normal;
    public UIAwardItems Prefab_Goods;
    public TextMesh ButtonText;
    public tk2dUIItem ButtonItem;
    public UISortingLayerSetup AwardSortingSetup;

  /// <summary>
  /// Read by UIToDoList to check the first row's state and reach its UIItem for tutorials.
  /// </summary>
  private TodolistItem _data;
    public TodolistItem Data
    {
        get { return _data; }
    }

    /// <summary>
    /// Award items created by AddAwards; ClearAwards destroys and forgets them before each new set,
    /// so repeated DoSetData calls don't stack rows.
    /// </summary>
    readonly List<UIAwardItems> _awardItems = new List<UIAwardItems>();

    void Awake()
    {
        UIItem.OnClick += OnItemClick;
        ButtonItem.OnClick += OnButtonClick;

        // The awards caption is localized once; the other texts change per task in DoSetData.
        TaskAwards.text = mySingleton<MyLanguageManager>.Instance.GetSysText("task_label_award");
    }
    void OnButtonClick()
    {
        if (_data != null && _data.config != null)
        {
            UIConfig module = _data.config.module;
            Debug.Log(module + " " + _data.config.module);
            switch (_data.config.id)
            {
                case 10:
                    // More than three days past the card's end, the click shows a message and
                    // opens nothing; otherwise a layer is created before the module is shown.
                    if (ServerTime.Time - mySingleton<PlayerInfo>.Instance.month_card_end_time > 86400 * 3)
                    {
                        mySingleton<MyUIManager>.Instance.ShowMessageBox(mySingleton<MyLanguageManager>.Instance.GetSysText("monthcard_notready"), UIMessageBoxType.SingleOK);
                        return;
                    }
                    else
                    {
                        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
                    }
                    break;

                default:
                    break;
            }
            // ShowUI's result is used only when it implements ITabbed; a failing SetTab is logged
            // with the module and its arguments instead of escaping the click.
            UIBase ubase = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(module) ;
            if (ubase is ITabbed)
            {
                try
                {
                    (ubase as ITabbed).SetTab(_data.config.module_args);
                }
                catch (System.Exception e)
                {
                    myDebug.LogError(e.Message + " " + _data.config.module + " " + _data.config.module_args);
                }
            }
        }
    }
    void OnItemClick()
    {
        // Only state 1 sends a Finish request; other states ignore the click.
        if (_data != null && _data.data.state == 1)
        {
			mySingleton<MyNetManager>.Instance.todolistController.Finish(_data.data.activity_id);
        }
    }
    protected override void DoSetData(IGridDataHolder data)
    {
        _data = data as TodolistItem;
        // A foreign type or a holder without server data returns early, leaving the previous row
        // contents.
        if (_data == null || _data.data == null)
            return;

        TaskName.text = _data.config.name;
        TaskDesc.text = _data.config.desc;
        Act_value.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("todolist_act_value"), _data.config.act_value);
        // A max_num of zero or less hides the count; e.g. num 2 and max_num 5 shows 2/5.
        if (_data.data.max_num > 0)
        {
            TaskCount.text = _data.data.num + "/" + _data.data.max_num;
        }
        else
        {
            TaskCount.text = string.Empty;
        }

        if (_data.data.state == 1)
        {
            SetCompleted();
        }
        else
        {
            SetUncompleted();
        }

        Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(),
            "Item" + _data.config.icon);
		// Copies of the goods arrays go to SetAwards, so nothing done to them there reaches the
		// config.
		SetAwards(new AwardData()
		{
			coin = _data.config.coin,
			gold = _data.config.gold,
			exp = _data.config.exp,
			goods_tid = (int[])_data.config.goods_tid.Clone(),
			goods_num = (int[])_data.config.goods_num.Clone(),
			power = _data.config.power
		});

        if (_data.config.id == 10)//Monthly
        {
            // For the monthly card the button is hidden once more than three days, counted in
            // seconds, have passed since the card ended.
            bool bvalue = ServerTime.Time - mySingleton<PlayerInfo>.Instance.month_card_end_time > 86400 * 3;
            ButtonText.text = bvalue ?
                mySingleton<MyLanguageManager>.Instance.GetSysText("monthcard_getted") :
                mySingleton<MyLanguageManager>.Instance.GetSysText("monthcard_renewal");
            ButtonItem.gameObject.SetActive(!bvalue);
        }
        else
        {
            ButtonText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("todolist_go");
            // The go button needs a target module and is hidden while any tutorial exists.
            ButtonItem.gameObject.SetActive(_data.config.module != UIConfig.ui_None &&
            !(mySingleton<MyTutorialManager>.Instance.TutorialExistsCount > 0));
        }
    }

    void SetAwards(AwardData config)
    {
        // Old award items are destroyed first, so each call rebuilds the row from scratch.
        ClearAwards();

        UIAwardItems Item = null;
        // Conversion runs before any field is read, so the checks below see its result.
        config.ConvertGoodsToMoney();
        // Each positive amount adds one item, in the order exp, coin, gold, power, tower coin,
        // arena coin, then goods; Item carries the previous one so AddAwards can place the next
        // after it.
        if (config.exp > 0)
        {
            Item = AddAwards(Item, AwardItemType.awardsmall_exp);
            Item.Icon.SetSprite(AwardItemType.awardsmall_exp.ToString());
            Item.Count.text = "x" + config.exp.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }
        if (config.coin > 0)
        {
            Item = AddAwards(Item, AwardItemType.awardsmall_coin);
            Item.Icon.SetSprite(AwardItemType.awardsmall_coin.ToString());
            Item.Count.text = "x" + config.coin.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }
        if (config.gold > 0)
        {

            Item = AddAwards(Item, AwardItemType.awardsmall_gold);
            Item.Icon.SetSprite(AwardItemType.awardsmall_gold.ToString());
            Item.Count.text = "x" + config.gold.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }
        if (config.power > 0)
        {
            Item = AddAwards(Item, AwardItemType.awardsmall_energy);
            Item.Icon.SetSprite(AwardItemType.awardsmall_energy.ToString());
            Item.Count.text = "x" + config.power.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }

        if (config.tower_coin > 0)
        {
            Item = AddAwards(Item, AwardItemType.awardsmall_towercoin);
            Item.Icon.SetSprite(AwardItemType.awardsmall_towercoin.ToString());
            Item.Count.text = "x" + config.tower_coin.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }
        if (config.arena_coin > 0)
        {
            Item = AddAwards(Item, AwardItemType.awardsmall_arenacoin);
            Item.Icon.SetSprite(AwardItemType.awardsmall_arenacoin.ToString());
            Item.Count.text = "x" + config.arena_coin.ToString();
            Item.Layout();
            _awardItems.Add(Item);
        }
        if (config.goods_tid.Length > 0)
        {
            int len = config.goods_tid.Length;
            for (int i = 0; i < len; i++)
            {
                int goods_tid = config.goods_tid[i];
                // Goods ids of zero or below are skipped, and goods_num is read at the same index,
                // so it must be at least as long as goods_tid.
                if (goods_tid > 0)
                {
                    int count = config.goods_num[i];

                    Item = AddAwards(Item, AwardItemType.awardsmall_goods);
                    Item.Count.text = "x" + count;
                    Item.GoodsIcon.SetData(new GoodsNode().Init(1,
                                                                goods_tid,
                                                                count,
                                                                0,
                                                                1,
                                                                0,
                                                                MyGoodsManager.Instance.GetGoodsConfig(goods_tid),
                                                                -1));
                    Item.Layout();
                    _awardItems.Add(Item);
                }
            }
        }
    }
    /// <summary>
    /// Instantiates the goods or normal prefab under AwardSortingSetup and places it 5 units right
    /// of lastItem's right edge, or at the origin for the first; e.g. a first item at 0 with width
    /// 60 puts the second at 65.
    /// </summary>
    private UIAwardItems AddAwards(UIAwardItems lastItem, AwardItemType type)
    {
        UIAwardItems item;
        if (type == AwardItemType.awardsmall_goods)
        {
            item = Object.Instantiate(Prefab_Goods) as UIAwardItems;
        }
        else
            item = Object.Instantiate(Prefab_Normal) as UIAwardItems;
        item.transform.parent = AwardSortingSetup.transform;
        if (lastItem != null)
        {
            Vector3 pos = lastItem.transform.localPosition;
            pos.x += lastItem.Size.x + 5;
            item.transform.localPosition = pos;
        }
        else
        {
            item.transform.localPosition = Vector3.zero;
        }
        // Setting parent keeps the world scale, so the local scale is reset to one.
        item.transform.localScale = Vector3.one;

        return item;
    }

    /// <summary>
    /// Exactly one of the two backgrounds is left active.
    /// </summary>
    void SetCompleted()
    {
        Back_Completed.gameObject.SetActive(true);
        Back_Uncompleted.gameObject.SetActive(false);
    }

    void SetUncompleted()
    {
        Back_Completed.gameObject.SetActive(false);
        Back_Uncompleted.gameObject.SetActive(true);
    }

  private void OnDestroy()
  {
  }
    void ClearAwards()
    {
        foreach (UIAwardItems awardItem in _awardItems)
        {
            // Items are handed to the factory for destruction, then the list is cleared so
            // destroyed references aren't reused.
            UIFactory.Instance.DestroyAwardItem(awardItem);
        }
        _awardItems.Clear();
    }
}
