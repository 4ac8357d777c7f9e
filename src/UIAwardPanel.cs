/*
 * Fills the popup from an AwardData: one goods grid entry per goods id, plus three money texts for
 * coin, arena coin and tower coin.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the goods and money of an award under a title.
/// </summary>
public class UIAwardPanel : UIPopBase
{
	public TextMesh Title;
	public GridLayout Goods;
	public TextMesh Coin;
	public TextMesh ArenaCoin;
	public TextMesh TowerCoin;
	public tk2dUIItem ButtonClose;

	protected override void _Awake()
	{
		base._Awake();
		ButtonClose.OnClick += Close;
	}

	public void SetTitle(string title)
	{
		Title.text = title;
	}

	public void SetAwards(AwardData awards)
	{
		List<IGridDataHolder> goods = new List<IGridDataHolder>();
		// goods_tid and goods_num are read as parallel arrays, so entry i is goods_tid[i] with
		// count goods_num[i], and goods_num needs at least as many entries.
		for (int i = 0; i < awards.goods_tid.Length; i++)
		{
			goods.Add(new GoodsNode().Init(1, awards.goods_tid[i], awards.goods_num[i], 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(awards.goods_tid[i]), -1));
		}
		Goods.SetData(goods);
		Coin.text = awards.coin.ToString();
		ArenaCoin.text = awards.arena_coin.ToString();
		TowerCoin.text = awards.tower_coin.ToString();
	}
}
