/*
 * Growth-fund page: showing it activates the object and requests the fund state, and SetData turns
 * that state into texts, the buy button's visibility and one grid row per award config. Each row
 * carries a show flag for a claim button and a state code for a tag. The buy button's handler
 * sends GetGrowthBuy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGrowthFund : UISubBase {

    public TextMesh Desc;
    public TextMesh FundDesc;
    public tk2dUIItem BuyBtn;
    public TextMesh BuyText;
    public GridLayout Grid;
    public TextMesh Gold;

    List<IGridDataHolder> _list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        BuyBtn.OnClick += BuyBtn_OnClick;
    }

    void BuyBtn_OnClick()
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthBuy();
    }

    protected override void _SetShow()
    {
        base._SetShow();
        gameObject.SetActive(true);
        Refresh();
    }

    protected override void _SetHide()
    {
        base._SetHide();
        gameObject.SetActive(false);
    }

    public void Refresh()
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundState();
    }

    public void SetData(proto.t_growth_fund_state message)
    {
        // The description gets the fund price and three times it, e.g. 1000 and 3000, wrapped to
        // width 250.
        Desc.text = MyGuildManage.BreakLine(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_desc"), mySingleton<MyActivityManage>.Instance.GrowthConfig.gold,
            mySingleton<MyActivityManage>.Instance.GrowthConfig.gold*3), Desc, 250f);

        FundDesc.text = MyGuildManage.BreakLine(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_fund_desc"), FundDesc, 200f);

        BuyText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_buybtn");

        Gold.text = mySingleton<MyActivityManage>.Instance.GrowthConfig.gold.ToString();
        _list.Clear();
        // State 3 hides the buy button and price, and is the only state in which rows can be
        // claimable or marked as claimed.
        if (message.state == 3)
        {
            BuyBtn.gameObject.SetActive(false);
            Gold.gameObject.SetActive(false);
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            Gold.gameObject.SetActive(true);
        }
        foreach (KeyValuePair<int, GrowthFundAwardConfig> pair in mySingleton<MyActivityManage>.Instance.GrowthAwardList)
        {
            bool show;
            int state=0;
            // A row is claimable when state is 3, the player's level reaches the award level, the
            // award is not in got_list, and buy_level is at most the award level; e.g. buy_level
            // 20, award level 30, player level 35 shows the button.
            if (mySingleton<PlayerInfo>.Instance.level >= pair.Value.level && !message.got_list.Contains(pair.Key) && message.buy_level<=pair.Value.level
                && message.state==3)
            {
                show = true;
            }
            else
            {
                if(message.state==3&&message.got_list.Contains(pair.Key))
                {
                    state = 1;                          //已领取
                }
                else if(message.state!=3&&mySingleton<PlayerInfo>.Instance.level>pair.Value.level)
                {
                    state = 2;                           //不可领取
                }
                else if(message.state==3&&message.buy_level>pair.Value.level)
                {
                    state = 2;
                }
                show = false;
            }
            _list.Add(new GrowthFundAwardData() { award_id = pair.Value.award_id, gold = pair.Value.gold, level = pair.Value.level, show = show,state=state });
        }
        Grid.SetData(_list, null);
    }
}

/// <summary>
/// Row data for one growth-fund award; the item reads state only when show is false, with 0 meaning
/// no tag.
/// </summary>
public class GrowthFundAwardData : IGridDataHolder
{
    /// <summary>
    /// 配置ID
    /// </summary>
    public int award_id;
    /// <summary>
    /// 领取等级
    /// </summary>
    public int level;
    /// <summary>
    /// 钻石
    /// </summary>
    public int gold;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public bool show;
    /// <summary>
    /// 状态标签
    /// </summary>
    public int state;
}
