/*
 * Protobuf-net contracts for bag goods: the use request, the use, sell, compose and open-box
 * replies, and the shop contents.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// A goods id and count pair. Replies use it for goods_change lists, and the hero upgrade and
	/// awakening requests use it as input.
	/// </summary>
	[ProtoContract]
	public class p_goods_list
	{
		[ProtoMember(1)] public int goods_id;
		[ProtoMember(2)] public int num;
	}

	[ProtoContract]
	public class t_goods_use_one
	{
		[ProtoMember(1)] public int goods_id;
		[ProtoMember(2)] public int hero_id;
		[ProtoMember(3)] public int num;
	}

	/// <summary>
	/// Sends a list of t_goods_use_one, so one request can hold several entries.
	/// </summary>
	[ProtoContract]
	public class m_goods_use_tos
	{
		[ProtoMember(1)] public List<t_goods_use_one> goods_list = new List<t_goods_use_one>();
	}

	[ProtoContract]
	public class m_goods_use_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_hero> hero_change = new List<p_hero>();
		[ProtoMember(3)] public List<p_goods_list> goods_change = new List<p_goods_list>();
	}

	/// <summary>
	/// The sell, compose and open-box replies have the same three fields in the same tag order.
	/// </summary>
	[ProtoContract]
	public class m_goods_sell_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_goods_list> goods_change = new List<p_goods_list>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_goods_compose_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_goods_list> goods_change = new List<p_goods_list>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_goods_open_box_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_goods_list> goods_change = new List<p_goods_list>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	/// <summary>
	/// Shop goods are keyed by goods_tid, while p_goods_list uses goods_id.
	/// </summary>
	[ProtoContract]
	public class p_shop_goods
	{
		[ProtoMember(1)] public int goods_tid;
		[ProtoMember(2)] public int num;
	}

	/// <summary>
	/// ShopInfoModel passes this to MyShopManager.SetShopInfo only when the reply's result is 1.
	/// </summary>
	[ProtoContract]
	public class t_goods_shop_info
	{
		[ProtoMember(1)] public int shop_id;
		[ProtoMember(2)] public int refresh_time;
		[ProtoMember(3)] public int refresh_times;
		[ProtoMember(4)] public int disappear_time;
		[ProtoMember(5)] public List<p_shop_goods> shop_goods = new List<p_shop_goods>();
	}
}
