using ProtoBuf;

namespace proto
{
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
		[ProtoMember(4)] public t_section_charge_state section_charge;
	}
}
