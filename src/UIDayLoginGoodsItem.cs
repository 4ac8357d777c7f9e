/*
 * Grid cell that draws one goods entry: a frame sprite chosen by goods type and colour, an icon
 * from the hero-head or goods atlas, and a count. DoSetData does all drawing from a GoodsNode; a
 * click passes the cell to the nearest UIActivityGoodsList found from this object upward, and
 * ShowMask and HideMask toggle an optional overlay.
 */
using UnityEngine;

public class UIDayLoginGoodsItem : UIGridItem
{
    public GameObject CornerMask;
    public tk2dSprite FragmentTag;
    public tk2dSprite Icon;
    public tk2dSprite Color;
    public tk2dTextMesh Count;

    public tk2dUIItem UIItem;
    public GameObject Mask;
    public tk2dSlicedSprite SelecdIcon;

    GoodsNode _goods;
    string _colorPrefix;
    GoodsTips _tips;

    public GoodsNode GoodsData
    {
        get
        {
            return _goods;
        }
    }
    private void Awake()
    {
        if (UIItem != null)
        {
            UIItem.OnClick += OnUIItemClick;
        }
    }

    void OnUIItemClick()
    {
        // Searches this object and its parents, so the cell must sit under a UIActivityGoodsList.
        transform.GetComponentInParent<UIActivityGoodsList>().ClickItem(this);
    }
    protected override void DoSetData(IGridDataHolder data)
    {
        _goods = data as GoodsNode;
        // Data that is not a GoodsNode, or a goods id with no config, returns early and leaves the
        // cell's previous visuals in place.
        if (_goods == null)
        {
            return;
        }
        if (_goods.Config == null)
        {
            Debug.Log("物品配置不存在:" + _goods.TypeId);
            return;
        }

        // Fragments and soul stones use the fragment frame and show the corner mask; every other
        // type uses the equip frame and hides it.
        if (_goods.Config.type == GoodsType.Fragments)
        {
            _colorPrefix = "fragment_frame_";
            if (FragmentTag != null)
            {
                FragmentTag.SetSprite("fragment_tag");
            }
            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(true);
            }
        }
        else if (_goods.Config.type == GoodsType.SoulStones)
        {
            if (FragmentTag != null)
            {
                FragmentTag.SetSprite("equip_soulstone_tag");
            }
            _colorPrefix = "fragment_frame_";
            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(true);
            }
        }
        else if (_goods.Config.type == GoodsType.HeroCard)
        {
            _colorPrefix = "equip_frame_";
            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(false);
            }
        }
        else
        {
            _colorPrefix = "equip_frame_";
            if (CornerMask != null)
            {
                CornerMask.gameObject.SetActive(false);
            }
        }

        // The frame name is the prefix plus the numeric colour, e.g. colour 3 on a non-fragment
        // gives equip_frame_3.
        Color.SetSprite(_colorPrefix + (ushort)_goods.Config.color);
        if (_goods.Config.type == GoodsType.SoulStones)
        {
            // Soul stones and hero cards use the icon id as sprite name in the hero-head atlas at
            // 0.7 scale; others use "Item" plus the id in the goods atlas, with scale set back to
            // one for a cell drawn earlier at 0.7.
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _goods.Config.icon);
            Icon.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
        else if (_goods.Config.type == GoodsType.HeroCard)
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _goods.Config.icon);
            Icon.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        }
        else
        {
            Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetGoodsAtlas(), "Item" + _goods.Config.icon);
            Icon.transform.localScale = Vector3.one;
        }
        if (Count != null)
        {
            // A count of 1 or less hides the label.
            if (_goods.Number > 1)
            {
                Count.text = _goods.Number.ToString();
                Count.gameObject.SetActive(true);
            }
            else
            {
                Count.gameObject.SetActive(false);
            }
        }
    }

    public void ShowMask()
    {
        if (Mask != null)
        {
            Mask.SetActive(true);
        }
    }

    public void HideMask()
    {
        if (Mask != null)
        {
            Mask.SetActive(false);
        }
    }
}
