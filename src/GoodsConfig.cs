using System;

[Serializable]
public class GoodsConfig : IGridDataHolder, ITipData
{
	public int id;
	public string name;
	public GoodsType type;
	public int subtype;
	public int color;
	public int icon;
	public int lv;
	public int price;
	public int max_overlap;
	public int suit_id;
	public int other_data;
	public string desc;
	public string attr_desc;
}

/// <summary>
/// material_num of material_tid make one goods_tid; max_count is how many the bag can make now.
/// </summary>
[Serializable]
public class ComposeConfig
{
	public int id;
	public int goods_tid;
	public int material_tid;
	public int material_num;
	public int coin;
	public int max_count;
}
