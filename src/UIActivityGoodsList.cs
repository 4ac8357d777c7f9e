using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An activity's goods in a grid; a click on one shows its tip, a second click hides it.
/// </summary>
public class UIActivityGoodsList : MonoBehaviour
{
	public GridLayout Goods;
	public GoodsTips Tips;

	private UIDayLoginGoodsItem _selected;

	public void SetDate(List<IGridDataHolder> goods)
	{
		Tips.Hide();
		_selected = null;
		Goods.SetData(goods);
	}

	public void ClickItem(UIDayLoginGoodsItem item)
	{
		if (_selected == item && Tips.IsShow)
		{
			Tips.Hide();
			return;
		}
		_selected = item;
		Tips.SetData(item.GoodsData.Config);
		Tips.Show();
	}
}
