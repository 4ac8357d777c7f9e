/*
 * A grid cell that draws one goods node: frame color, icon, stack count, stars, equip marker,
 * track dot and strengthen level. DoSetData redraws everything each time data is assigned and
 * skips any optional part whose reference is null. A click on the cell's UIItem is passed through
 * the inherited OnClick with this cell, and the panels then read the clicked item from GoodsData.
 */
using UnityEngine;

public class UIGoodsItem : UIGridItem
{
	public GameObject CornerMask;
	public tk2dSprite FragmentTag;
    public tk2dSprite Icon;
    public tk2dSprite Color;
    public tk2dTextMesh Count;
	public tk2dUIItem UIItem;
	public UIStars Stars;
    public tk2dSprite Toggle;
    public tk2dSprite TrackPoint;
    public tk2dTextMesh Strengthen;

	private GoodsNode _goods;
	private string _colorPrefix;
	
	private void Awake()
	{
		if (UIItem != null)
		{
			UIItem.OnClick += OnUIItemClick;
		}
	}

	private void OnUIItemClick ()
	{
        if (OnClick != null) OnClick(this);
	}

	protected override void DoSetData (IGridDataHolder data)
	{
		_goods = data as GoodsNode;
        // A null node, or a node with no config, stops drawing early and leaves the cell's
        // previous visuals in place. A missing config also logs the TypeId.
        if (_goods == null)
        {
            return;
        }
		if(_goods.Config == null)
		{
			Debug.Log("物品配置不存在:" + _goods.TypeId);
			return;
		}

		// Fragments and SoulStones use the fragment frame and show the corner mask. Every other
		// type uses the equip frame and hides the mask.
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
		else if(_goods.Config.type == GoodsType.SoulStones)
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
		else if(_goods.Config.type == GoodsType.HeroCard)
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


        // The frame sprite name is the prefix plus the numeric color. For example, equip_frame_
        // with color 3 gives equip_frame_3.
        Color.SetSprite(_colorPrefix + (ushort)_goods.Config.color);

		// SoulStones and HeroCard icons come from the hero head atlas at 0.7 scale, named by the
		// bare icon value. All other icons come from the goods atlas as Item plus the icon value
		// at full scale, which also resets the scale when a cell is reused.
		if(_goods.Config.type == GoodsType.SoulStones)
		{
			Icon.SetSprite( mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas() , "" + _goods.Config.icon);
			Icon.transform.localScale = new Vector3(0.7f , 0.7f , 1f);
		}
		else if(_goods.Config.type == GoodsType.HeroCard)
        {
            Icon.SetSprite( mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas() , "" + _goods.Config.icon);
            Icon.transform.localScale = new Vector3(0.7f , 0.7f , 1f);
        }
        else
        {
			Icon.SetSprite( mySingleton<MyResourceManager>.Instance.GetGoodsAtlas() , "Item" + _goods.Config.icon);
			Icon.transform.localScale = Vector3.one;
        }

        if (Count != null)
        {
            // The count is shown only when Number is above 1.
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
        if (Stars != null)
        {
            // Shows Star - 1 stars: a 3-star item displays 2 stars, and a 1-star item hides the
            // row.
            Stars.SetValueWithoutAnimation(_goods.Star - 1);
            Stars.gameObject.SetActive(_goods.Star > 1);
        }
        if (Toggle != null)
        {
            if (_goods.Config.type == GoodsType.Equip)
            {
                // The toggle is shown only for equipment with a positive HeroID.
                Toggle.gameObject.SetActive(_goods.HeroID > 0);
            }
            else
            {
                Toggle.gameObject.SetActive(false);
            }
        }
        if (this.TrackPoint != null)
        {
            // The dot marks new equipment, or fragments whose compose config has max_count above
            // 0.
            if (_goods.Config.type == GoodsType.Equip)
            {
                this.TrackPoint.gameObject.SetActive(MyGoodsManager.Instance.IsNewEquip(_goods.Id));
            }
            else if (_goods.Config.type == GoodsType.Fragments)
            {
                ComposeConfig compose = MyGoodsManager.Instance.GetComposeConfigByMaterialId(_goods.TypeId);
                this.TrackPoint.gameObject.SetActive(compose != null && compose.max_count > 0);
            }
            else
            {
                this.TrackPoint.gameObject.SetActive(false);
            }
        }
        if (this.Strengthen != null)
        {
            if (_goods.Config.type == GoodsType.Equip && _goods.Strengthen > 0)
            {
                Strengthen.text = "+" + _goods.Strengthen;
                Strengthen.gameObject.SetActive(true);
            }
            else
            {
                Strengthen.text = string.Empty;
                Strengthen.gameObject.SetActive(false);
            }
        }
	}
	
	public GoodsNode GoodsData
	{
		get
		{
			return _goods;
		}
	}
	
	private void OnGoodsClick()
	{
        if (OnClick != null)
        {
            OnClick(this);
            DoSetData(_goods);
        }
	}
}
