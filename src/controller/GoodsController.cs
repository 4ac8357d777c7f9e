/*
 * Sends the bag's requests through the shared network manager: the goods list by location, shop
 * info, composing, selling, opening a box and using consumables. Enum arguments are sent as their
 * int values, and a ComposeConfig contributes only its id.
 */
using proto;

public class GoodsController
{
	public void GetGoodsList(GoodsLocation location)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_goods_list_tos { location = (int)location });
	}

	public void GetShopInfo(int shopId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_goods_shop_info_tos { shop_id = shopId });
	}

	public void GoodsCompose(ComposeConfig config, int num)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_goods_compose_tos { compose_id = config.id, num = num });
	}

	public void Shop_Sell(int goodsId, int num)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_goods_sell_tos { goods_id = goodsId, num = num });
	}

	public void UseBox(int goodsId)
	{
		mySingleton<MyNetManager>.Instance.Send(new m_goods_open_box_tos { goods_id = goodsId });
	}

	/// <summary>
	/// Wraps one stack in a single-entry goods_list and goes through the overload below, which also
	/// takes a message holding several entries.
	/// </summary>
	public void UseGoodsConsumables(int goodsId, int num)
	{
		m_goods_use_tos tos = new m_goods_use_tos();
		tos.goods_list.Add(new t_goods_use_one { goods_id = goodsId, num = num });
		UseGoodsConsumables(tos);
	}

	public void UseGoodsConsumables(m_goods_use_tos tos)
	{
		mySingleton<MyNetManager>.Instance.Send(tos);
	}
}
