/*
 * Protobuf-net contracts for login and for the name and avatar change replies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// accid, timestamp and safecode are all strings on the wire, while server_id is an int.
	/// </summary>
	[ProtoContract]
	public class m_login_tos
	{
		[ProtoMember(1)] public string accid;
		[ProtoMember(2)] public string timestamp;
		[ProtoMember(3)] public string safecode;
		[ProtoMember(4)] public int server_id;
	}

	[ProtoContract]
	public class m_login_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public p_player player;
		[ProtoMember(3)] public int server_time;
		[ProtoMember(4)] public int guild_id;
		[ProtoMember(5)] public string guild_name;
		[ProtoMember(6)] public t_section_charge_state section_charge;
	}

	/// <summary>
	/// PlayerChangeNameModel hands result and player_change to GetPlayerInfoModel.Apply. It closes
	/// the name screen only if Apply returns true and that screen is open.
	/// </summary>
	[ProtoContract]
	public class m_player_change_name_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_player_change_avatar_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
	}
}
