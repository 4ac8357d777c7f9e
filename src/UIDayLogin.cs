/*
 * Drives a seven-day login gift panel. Activating it asks the activity controller for the
 * day-login state, and SetState takes that state, rejects days outside 1 to 7, sorts the gift
 * states by day, stores the message and sets up the seven tabs before selecting today's tab.
 * TabBtn_OnChange draws the selected day from the stored message and that day's DayLoginConfig
 * entry: prices, charge progress, countdown, the pay button's mode and the goods grid. The pay
 * button claims the gift or opens the charge UI depending on PayState, and a finished countdown
 * requests the state again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDayLogin : UIPanelBase
{
    /// <summary>
    /// 物资列表
    /// </summary>
    public UIActivityGoodsList GoodsList;
    /// <summary>
    /// 倒计时
    /// </summary>
    public UITimerCounter TimeDown;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public tk2dUIItem CloseBtn;
    /// <summary>
    /// 钻石按钮
    /// </summary>
    public tk2dUIItem PayBtn;
    /// <summary>
    /// 钻石购买文字物体
    /// </summary>
    public TextMesh PayText;
    /// <summary>
    /// 选项卡
    /// </summary>
    public tk2dUIToggleButtonGroup TabBtn;
    /// <summary>
    /// 充值钻石数量
    /// </summary>
    public TextMesh Gold;
    /// <summary>
    /// 进度条
    /// </summary>
    public tk2dUIProgressBar ProBar;
    /// <summary>
    /// 原价
    /// </summary>
    public tk2dTextMesh PriceText1;
    /// <summary>
    /// 现价
    /// </summary>
    public tk2dTextMesh PriceText2;
    List<IGridDataHolder> _goodslist = new List<IGridDataHolder>();

    /// <summary>
    /// Last state given to SetState; it is null until then, so tab changes before it only clear the
    /// goods list.
    /// </summary>
    proto.m_day_login_state_toc _message;
    /// <summary>
    /// True when the pay button claims the selected day's gift, false when it opens the charge UI;
    /// only TabBtn_OnChange sets it.
    /// </summary>
    bool PayState;
    protected override void _Awake()
    {
        base._Awake();

        TabBtn.OnChange += TabBtn_OnChange;
        PayBtn.OnClick += PayBtn_OnClick;
        CloseBtn.OnClick += Close;
    }

    void PayBtn_OnClick()
    {
        if (PayState)
        {
            // Gift requests use the 1-based day, so tab index 2 claims day 3.
            mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginGift(TabBtn.SelectedIndex + 1);
        }
        else
            mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ChargeMain, 0);
    }

    void TabBtn_OnChange(tk2dUIToggleButtonGroup obj)
    {
        // Runs before the null check, so the list is emptied even when no state has arrived yet.
        _goodslist.Clear();  

        if(_message!=null)
        {
            // DayLoginConfig is keyed by day number 1 to 7, one above the tab index.
            DayLoginActivityConfig table = mySingleton<MyActivityManage>.Instance.DayLoginConfig[TabBtn.SelectedIndex + 1];
            PriceText1.text = table.price_org.ToString();
            PriceText2.text = table.price_now.ToString();
            // Progress shows when the day's gift state is 1 or the tab is today; the float cast
            // keeps the ratio fractional, e.g. 30 charged of 100 gives "30/100" and 0.3 rather
            // than integer 0. Other days get a blank label and a full bar.
            if (_message.gift_state[TabBtn.SelectedIndex].state == 1 ||
                _message.day == TabBtn.SelectedIndex + 1)
            {
                Gold.text = String.Format("{0}/{1}", _message.charge_gold, table.gold);
                ProBar.Value = (float)_message.charge_gold / table.gold;
            }
            else
            {
                Gold.text = string.Empty;
                ProBar.Value = 1f;
            }
            if (TabBtn.SelectedIndex == _message.day-1) //当前进行中页面
            {
                TimeDown.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_time_format");
                // Counts down from today_end_time minus the current server time and calls EndTime
                // when it ends.
                TimeDown.StartCountDown(_message.today_end_time-ServerTime.Time, 0, EndTime);
                PayBtn.gameObject.SetActive(true);
                // State 1 turns the button into a claim, state 2 hides it, and any other state
                // makes it open the charge UI.
                if (_message.gift_state[TabBtn.SelectedIndex].state == 1)
                {
                    PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_claimreward");
                    PayState = true;
                }
                else if (_message.gift_state[TabBtn.SelectedIndex].state == 2)
                {
                    PayBtn.gameObject.SetActive(false);
                }
                else
                {
                    PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_pay_btn");
                    PayState = false;
                }
            }
            else if (TabBtn.SelectedIndex < _message.day-1)  //过去的页面
            {
                TimeDown.NativeTextMesh.text= mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_end_time");
                if (_message.gift_state[TabBtn.SelectedIndex].state == 1)
                {
                    PayBtn.gameObject.SetActive(true);
                    PayText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("endless_claimreward");
                    PayState = true;
                }
                else
                {
                    PayBtn.gameObject.SetActive(false);
                }
            }
            // goods_tid and goods_num are parallel arrays read at the same index; ids of zero or
            // below are skipped.
            for (int i = 0; i < table.goods_tid.Length; i++)
            {
                if (table.goods_tid[i] > 0)
                {
                    GoodsNode node = new GoodsNode().Init(1, table.goods_tid[i], table.goods_num[i], 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(table.goods_tid[i]), -1);
                    _goodslist.Add(node);
                }
            }
            GoodsList.SetDate(_goodslist);
        }
    }

    protected override void _OnActived()
    {
        base._OnActived();
        // Only requests the state; the display changes when SetState is called with it.
        mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
    }

    public override void Dispose()
    {
        base.Dispose();
        _goodslist.Clear();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="message"></param>
    public void SetState(proto.m_day_login_state_toc message)
    {
        // Days outside 1 to 7 show a notice and close the panel without storing the message.
        if (message.day > 7 || message.day < 1)            //活动已经结束
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("day_login_over_activity"));
            Close();
            return;
        }
        // Sorts the message's own list by day in place, so gift_state[i] belongs to tab i, which
        // is day i + 1.
        message.gift_state.Sort((proto.t_day_login_gift_state a, proto.t_day_login_gift_state b)
            =>
        {
            return a.day.CompareTo(b.day);
        });
        _message = message;

        for (int i = 0; i < TabBtn.ToggleBtns.Length; i++)
        {
            // Past tabs are disabled and given a fixed tint only when their gift state is not 1;
            // those in state 1 keep their current settings.
            if (i < message.day - 1)                                                                  //已经过去天数,如果未完成暗色
            {
                if (message.gift_state[i].state != 1)
                {
                    TabBtn.ToggleBtns[i].enabled = false;
                    TabBtn.ToggleBtns[i].transform.FindChild("Off").GetComponent<tk2dSprite>().color = new Color(98f / 255f, 52f / 255f, 52f / 255f, 184f / 255f);
                }
            }
            else if (i == message.day - 1)                                                        //今天,亮色
            {
                TabBtn.ToggleBtns[i].gameObject.SetActive(true);
                TabBtn.ToggleBtns[i].enabled = true;
                TabBtn.ToggleBtns[i].transform.FindChild("Off").GetComponent<tk2dSprite>().color = Color.white;
            }
            else                                                                                  //明天以后不可操作
            {
                TabBtn.ToggleBtns[i].gameObject.SetActive(false);
            }
        }
        // Selects today's tab and calls the handler directly; the handler ignores its argument, so
        // null is passed.
        TabBtn.SelectedIndex = message.day - 1;
        TabBtn_OnChange(null);
    }

    /// <summary>
    /// Requests the day-login state again, the same call made on activation.
    /// </summary>
    void EndTime(System.Object obj)
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.GetDayLoginState();
    }

    /// <summary>
    /// 领取物资
    /// </summary>
    public void GetGoods()
    {
        // Uses the selected tab's config; only the goods arrays are filled, so the other
        // GiftConfig fields stay at their defaults. The arrays are cloned so the award panel holds
        // its own copies, and the backpack list is requested afterwards.
        DayLoginActivityConfig table = mySingleton<MyActivityManage>.Instance.DayLoginConfig[TabBtn.SelectedIndex + 1];
        GiftConfig gift = new GiftConfig();
        gift.goods_id = table.goods_tid;
        gift.goods_num = table.goods_num;
        if (gift.goods_id != null)
        {
            UIAwardPanel panel = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
            panel.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("lucky_award_panel_title"));
            panel.SetAwards(new AwardData() { goods_tid = (int[])gift.goods_id.Clone(), goods_num = (int[])gift.goods_num.Clone(), arena_coin = gift.arena_score, tower_coin = gift.tower_score, coin = gift.coin });
            mySingleton<MyNetManager>.Instance.goodsController.GetGoodsList(GoodsLocation.Backpack);
        }
    }
}
