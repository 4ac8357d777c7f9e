/*
 * Fills a goods tooltip from a GoodsConfig: name, price, level, an icon and a description whose
 * text depends on the goods type. It then resizes the description panel and the outer background
 * to the number of text rows. When AdjustLocalposition is set, the tip is shifted by however much
 * the background height changed.
 */
using System.Text;
using System.Text.RegularExpressions;
using proto;
using UnityEngine;


public class GoodsTips : DockedTips
{
    public TextMesh TextName;
    public TextMesh TextLevel;
    public TextMesh TextPrice;
    public UIGoodsItem GoodsIcon;
    public TextMesh TextDesc;
    public tk2dSlicedSprite DescBg;
    public tk2dSlicedSprite Back;

    private GoodsConfig _data;
    private GoodsNode _Info;

    private float _backHeight;
    private Vector3 _originPos;

    public bool AdjustLocalposition = true;
    
    protected override void _SetData(ITipData value)
    {
        // Position and height are captured on every call, before the type check, so the shift is
        // measured against the previous layout; e.g. a previous height of 150 and a new one of 190
        // raises y by 40.
        _originPos = transform.localPosition;
        _backHeight = Back.dimensions.y;
        _data = value as GoodsConfig;
		if (_data == null)
		{
			return;
		}
        
		_Info = new GoodsNode().Init(1, _data.id, 1, 0, 1, 0, _data, -1);
		GoodsIcon.SetData(_Info);

        // 设置文字内容
        TextName.text = _Info.Config.name;
        // A price of zero or below shows nothing and hides the price text.
        TextPrice.text = _Info.Config.price > 0 ? _Info.Config.price.ToString() : string.Empty;
        TextPrice.gameObject.SetActive(_Info.Config.price > 0);
        TextLevel.text = _Info.Config.lv > 1 ?
            string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("tips_goods_level"), _Info.Config.lv) :
            string.Empty;

        // 设置属性
        StringBuilder sb = new StringBuilder();
        switch (_Info.Config.type)
        {
            case GoodsType.Equip:
                {
                    // Equipment lists its base stats, then a suit line only when suit_id is
                    // positive.
                    sb.AppendLine(GameUtility.GetBaseEquipPropDesc(_Info, "{0}+{1}"));

                    if (_Info.Config.suit_id > 0)
                    {
                        sb.AppendLine(mySingleton<MyLanguageManager>.Instance.GetSysText("specified_suitdesc") + GameUtility.GetSuitPropDesc(_Info));
                    }
                }
                break;
            case GoodsType.Fragments:
                {
                    // Regex.Unescape turns escape sequences stored in the text, such as \n, into
                    // real characters before wrapping at 36.
                    sb.AppendLine(Regex.Unescape(_Info.Config.attr_desc).WarpWord(36));
                }
                break;
            case GoodsType.Consumable:
                {
                    if (_Info.Config.subtype == (int)GoodsSubType.Consumable_HpAndEnergy
                        || _Info.Config.subtype == (int)GoodsSubType.Consumable_Exp)
                    {
                        sb.AppendLine(Regex.Unescape(_Info.Config.attr_desc).WarpWord(36));
                    }
                    else
                    {
                        sb.AppendLine(Regex.Unescape(_Info.Config.attr_desc).WarpWord(36));
                    }
                }
                break;
            default:
                {
                    sb.AppendLine(Regex.Unescape(_Info.Config.attr_desc).WarpWord(36));
                }
                break;
        }
        TextDesc.text = sb.ToString();
        // Trim drops the trailing newline from AppendLine, so it is not counted as a row.
        int StartRowCount = TextDesc.text.Trim().Split('\n').Length;
        // Height is twice the panel's local y plus 22 per row; with y 10 and 3 rows that is 86,
        // and Back then becomes 88 + 86 + 16 = 190.
        DescBg.dimensions = new Vector2(DescBg.dimensions.x,
            DescBg.transform.localPosition.y * 2f + StartRowCount * 22f);
        Back.dimensions = new Vector2(Back.dimensions.x,
            88f + DescBg.dimensions.y + 16f);
		GoodsIcon.SetData(_Info);
        if (AdjustLocalposition)
        {
            _originPos.y += Back.dimensions.y - _backHeight;
            transform.localPosition = _originPos;
        }

	}
}
