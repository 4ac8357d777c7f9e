using UnityEngine;

/// <summary>
/// A reward icon with a mask that marks it as already taken.
/// </summary>
public class UIGuildWarBestGoodsItem : MonoBehaviour
{
	public UIGoodsItem Goods;
	public GameObject Mask;

	public void SetData(GoodsNode goods)
	{
		_SetGoods(goods);
		HideMask();
	}

	public void _SetGoods(GoodsNode goods)
	{
		Goods.SetData(goods);
	}

	public void ShowMask()
	{
		Mask.SetActive(true);
	}

	public void HideMask()
	{
		Mask.SetActive(false);
	}
}
