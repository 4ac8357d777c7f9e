/*
 * Row that shows either a claim button or a status icon, the required level, and the gold reward
 * drawn as goods id 2. Clicking claim sends the row's award_id.
 */
using UnityEngine;

public class UIGrowthFundItem : UIGridItem {

    /// <summary>
    /// 领取奖励
    /// </summary>
    public tk2dUIItem AwardBtn;
    /// <summary>
    /// 文本
    /// </summary>
    public TextMesh Desc;
    /// <summary>
    /// 奖励
    /// </summary>
    public UIGuildWarBestGoodsItem Goods;
    /// <summary>
    /// 已领取标签
    /// </summary>
    public tk2dSprite Icon;
    GrowthFundAwardData _data;

    void Awake()
    {
        AwardBtn.OnClick += AwardBtn_OnClick;
    }

    void AwardBtn_OnClick()
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.GetGrowthFundAward(_data.award_id);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        base.DoSetData(data);
        _data = data as GrowthFundAwardData;
        AwardBtn.gameObject.SetActive(_data.show);
        Icon.gameObject.SetActive(!_data.show);
        // With the button hidden, state 1 shows the finished sprite, state 2 the passed sprite,
        // and state 0 hides the icon as well.
        if (!_data.show)
        {
            if (_data.state == 1)
            {
                Icon.SetSprite("growth_fund_finash");
            }
            else if (_data.state == 2)
            {
                Icon.SetSprite("growth_fund_pass");
            }
            else
            {
                Icon.gameObject.SetActive(false);
            }
        }
        Desc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("growth_fund_item_desc"), _data.level);

        // Goods id 2 is used for both the node and its config lookup, with the row's gold as the
        // amount.
        GoodsNode node = new GoodsNode().Init(1, 2, _data.gold, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(2), -1);
        Goods.SetData(node);
    }
}
