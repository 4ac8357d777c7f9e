/*
 * Protobuf-net contracts for the goods list reply and the shop info reply.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[ProtoContract]
	public class p_goods
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public int type_id;
		[ProtoMember(3)] public int num;
		[ProtoMember(4)] public int hero_id;
		[ProtoMember(5)] public int star;
		[ProtoMember(6)] public int strengthen;
	}

	[ProtoContract]
	public class m_goods_list_toc
	{
		[ProtoMember(1)] public List<p_goods> goods_list = new List<p_goods>();
	}

	/// <summary>
	/// ShopInfoModel stores shop_info only when result is 1, and otherwise shows the server notice
	/// for that result. shop_info stays null if omitted.
	/// </summary>
	[ProtoContract]
	public class m_goods_shop_info_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public t_goods_shop_info shop_info;
	}
}
