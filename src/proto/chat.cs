/*
 * Protobuf-net contracts for chat: message rows, the send and channel replies, and two kinds of
 * notice.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[ProtoContract]
	public class p_chat_msg
	{
		[ProtoMember(1)] public int channel;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public string content;
	}

	/// <summary>
	/// It has no fields, so a list of these carries only its count.
	/// </summary>
	[ProtoContract]
	public class t_chat_channel_times
	{
	}

	[ProtoContract]
	public class m_chat_chat_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_chat_channel_times> channel_times = new List<t_chat_channel_times>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_chat_msg_toc
	{
		[ProtoMember(1)] public p_chat_msg msg;
	}

	/// <summary>
	/// Opening a channel returns a list of messages, while m_chat_msg_toc carries a single message.
	/// </summary>
	[ProtoContract]
	public class m_chat_channel_open_toc
	{
		[ProtoMember(1)] public List<t_chat_channel_times> channel_times = new List<t_chat_channel_times>();
		[ProtoMember(2)] public List<p_chat_msg> msg = new List<p_chat_msg>();
	}

	[ProtoContract]
	public class m_chat_channel_close_toc
	{
	}

	[ProtoContract]
	public class m_chat_has_new_toc
	{
	}

	/// <summary>
	/// A notice given by number with string arguments. m_chat_notice_string_toc instead carries the
	/// notice as a text string plus a link string.
	/// </summary>
	[ProtoContract]
	public class m_chat_notice_toc
	{
		[ProtoMember(1)] public int notice_id;
		[ProtoMember(2)] public List<string> args = new List<string>();
	}

	[ProtoContract]
	public class m_chat_notice_string_toc
	{
		[ProtoMember(1)] public string notice_str;
		[ProtoMember(2)] public string link_str;
	}
}
