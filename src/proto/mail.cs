/*
 * Protobuf-net contracts for mail: the mail list, a new-mail push, and the read and attachment
 * replies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[ProtoContract]
	public class p_mail_goods
	{
		[ProtoMember(1)] public int goods_tid;
		[ProtoMember(2)] public int goods_num;
	}

	/// <summary>
	/// One mail with coin, gold and mail_goods fields. is_read is sent as an int, not a bool.
	/// </summary>
	[ProtoContract]
	public class t_mail_one
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public string title;
		[ProtoMember(3)] public string text;
		[ProtoMember(4)] public int send_time;
		[ProtoMember(5)] public int is_read;
		[ProtoMember(6)] public int coin;
		[ProtoMember(7)] public int gold;
		[ProtoMember(8)] public List<p_mail_goods> mail_goods = new List<p_mail_goods>();
	}

	[ProtoContract]
	public class m_mail_list_toc
	{
		[ProtoMember(1)] public List<t_mail_one> mail_list = new List<t_mail_one>();
	}

	[ProtoContract]
	public class m_mail_read_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int is_del;
	}

	/// <summary>
	/// Its player list is named player rather than player_change as in other replies, though it
	/// holds the same p_player type.
	/// </summary>
	[ProtoContract]
	public class m_mail_get_attachment_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int id;
		[ProtoMember(3)] public int is_del;
		[ProtoMember(4)] public List<p_player> player = new List<p_player>();
	}

	[ProtoContract]
	public class m_mail_has_new_toc
	{
		[ProtoMember(1)] public t_mail_one mail;
	}
}
