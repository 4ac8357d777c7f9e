/*
 * Shared protobuf-net contracts: the player record, and the battle record with its heroes, events
 * and skills.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// The record held in every player_change list and in m_login_toc. The name and avatar change
	/// models hand such lists to GetPlayerInfoModel.Apply.
	/// </summary>
	[ProtoContract]
	public class p_player
	{
		[ProtoMember(1)] public int id;
		[ProtoMember(2)] public string name;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int exp;
		[ProtoMember(5)] public int exp_max;
		[ProtoMember(6)] public int head;
		[ProtoMember(7)] public int hero_level;
		[ProtoMember(8)] public int vip_level;
		[ProtoMember(9)] public int gold;
		[ProtoMember(10)] public int coin;
		[ProtoMember(11)] public int month_card_end_time;
		[ProtoMember(12)] public int energy;
		[ProtoMember(13)] public int energy_max;
		[ProtoMember(14)] public int midas_times;
		[ProtoMember(15)] public int midas_max_times;
	}

	/// <summary>
	/// It has no fields, so the event_list and skill_list entries of a battle record carry nothing
	/// but their count.
	/// </summary>
	[ProtoContract]
	public class p_battle_event
	{
	}

	[ProtoContract]
	public class p_battle_skill
	{
	}

	[ProtoContract]
	public class p_battle_record
	{
		[ProtoMember(1)] public int attacker_id;
		[ProtoMember(2)] public int seed;
		[ProtoMember(3)] public List<p_hero> attacker_heros = new List<p_hero>();
		[ProtoMember(4)] public List<p_hero> defender_heros = new List<p_hero>();
		[ProtoMember(5)] public List<p_battle_event> event_list = new List<p_battle_event>();
		[ProtoMember(6)] public List<p_battle_skill> skill_list = new List<p_battle_skill>();
	}
}
