/*
 * Grid cell for one destiny award config: its unescaped description, one goods item, and a button
 * or tag chosen by the award's entry in DestinyStateList. The button sends the award id to
 * GetDestinyAward.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class UIDestinyItem : UIGridItem
{
	
    /// <summary>
    /// 物品名称
    /// </summary>
    public UnityEngine.TextMesh Name;
    /// <summary>
    /// 奖品图标
    /// </summary>
    public UIGuildWarBestGoodsItem GoodsItem;
    /// <summary>
    /// 底部按钮
    /// </summary>
    public tk2dUIItem Botton;
    /// <summary>
    /// 底部按钮文字
    /// </summary>
    public TextMesh BottonText;
    /// <summary>
    /// 状态标签
    /// </summary>
    public tk2dSprite Tag;

    DestinyAwardConfig _data;

    void Awake()
    {
        Botton.OnClick += Botton_OnClick;
    }

    void Botton_OnClick()
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.GetDestinyAward(_data.id);
    }

    protected override void DoSetData(IGridDataHolder data)
    {
        base.DoSetData(data);
        _data = data as DestinyAwardConfig;
        // Regex.Unescape turns escape sequences in the config text, such as \n, into real
        // characters.
        Name.text = Regex.Unescape(_data.desc);
        GoodsNode node = new GoodsNode().Init(1, _data.goods_tid, _data.goods_num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(_data.goods_tid), -1);
        GoodsItem._SetGoods(node);
        // The state list is read by the award id and must hold an entry for it. State 1 shows the
        // button, labelled buy for type 1 and receive otherwise; state 2 shows the tag_buy or
        // tag_get sprite instead; any other state shows neither.
        if(mySingleton<MyActivityManage>.Instance.DestinyStateList[_data.id].state==1)
        {
            Botton.gameObject.SetActive(true);
            if(_data.type ==1)
            {
                BottonText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("shop_buy_label");
            }
            else
            {
                BottonText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("mail_receive");
            }
            Tag.gameObject.SetActive(false);
        }
        else if (mySingleton<MyActivityManage>.Instance.DestinyStateList[_data.id].state == 2)
        {
            Botton.gameObject.SetActive(false);
            Tag.gameObject.SetActive(true);
            if (_data.type == 1)
            {
                Tag.SetSprite("tag_buy");
            }
            else
            {
                Tag.SetSprite("tag_get");
            }
        }
        else
        {
            Tag.gameObject.SetActive(false);
            Botton.gameObject.SetActive(false);
        }
    }
}
