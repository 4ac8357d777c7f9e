/*
 * Protobuf-net contracts for dungeon progress: a reply with the list of dungeon states, and an
 * enter reply with one p_dungeon_state that stays null if omitted.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	[ProtoContract]
	public class p_dungeon_state
	{
		[ProtoMember(1)] public int dungeon_id;
		[ProtoMember(2)] public int times;
		[ProtoMember(3)] public int last_finish_time;
	}

	[ProtoContract]
	public class m_dungeon_state_toc
	{
		[ProtoMember(1)] public List<p_dungeon_state> dungeons = new List<p_dungeon_state>();
	}

	[ProtoContract]
	public class m_dungeon_enter_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public p_dungeon_state record;
	}
}
