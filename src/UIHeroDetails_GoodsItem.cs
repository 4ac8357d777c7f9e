using System;
using proto;
using UnityEngine;

/// <summary>
/// A hero's equipment slot of one EquipSubType: the worn goods, or the empty slot.
/// </summary>
public class UIHeroDetails_GoodsItem : MonoBehaviour
{
	public int EquipSubType;
	public UIGoodsItem Goods;
	public GameObject Empty;
	public tk2dUIItem UIItem;
	public Action<UIHeroDetails_GoodsItem> OnClick;

	private void Awake()
	{
		UIItem.OnClick += OnItemClick;
	}

	private void OnItemClick()
	{
		if (OnClick != null)
		{
			OnClick(this);
		}
	}

	public void SetData(p_hero_equip equip)
	{
		GoodsNode goods = equip.id > 0 ? MyGoodsManager.Instance.Get(equip.id) : null;
		Goods.gameObject.SetActive(goods != null);
		Empty.SetActive(goods == null);
		if (goods != null)
		{
			Goods.SetData(goods);
		}
	}
}
