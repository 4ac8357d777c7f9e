/*
 * Protobuf-net contracts for the peak arena, where a player has several formations. Targets,
 * defenders and challenges therefore carry formation lists where the plain arena carries single
 * hero lists. The state also adds a score and counters for the two kinds of reset.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// Protocol Buffers has no list of lists, so each formation's hero ids are wrapped in this
	/// message to allow a list of formations.
	/// </summary>
	[ProtoContract]
	public class t_peak_arena_formation_hero_id
	{
		[ProtoMember(1)] public List<int> hero_id = new List<int>();
	}

	/// <summary>
	/// The three formation wrappers hold, in turn, hero ids, full p_hero records and p_hero_base
	/// summaries.
	/// </summary>
	[ProtoContract]
	public class t_peak_arena_formation
	{
		[ProtoMember(1)] public List<p_hero> hero_list = new List<p_hero>();
	}

	[ProtoContract]
	public class t_peak_arena_formation_base
	{
		[ProtoMember(1)] public List<p_hero_base> hero_base_list = new List<p_hero_base>();
	}

	/// <summary>
	/// Tags 1 to 8 match t_arena_target, but tag 9 is a formation list instead of a flat hero list.
	/// </summary>
	[ProtoContract]
	public class t_peak_arena_target
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public int avatar;
		[ProtoMember(4)] public int level;
		[ProtoMember(5)] public int rank;
		[ProtoMember(6)] public int succ_times;
		[ProtoMember(7)] public int force;
		[ProtoMember(8)] public string guild_name;
		[ProtoMember(9)] public List<t_peak_arena_formation_base> formation_list = new List<t_peak_arena_formation_base>();
	}

	/// <summary>
	/// Compared with t_arena_state, rank stays at tag 1 but times and last_challenge_time move to
	/// tags 3 and 4, so the two types are not interchangeable on the wire.
	/// </summary>
	[ProtoContract]
	public class t_peak_arena_state
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public int score;
		[ProtoMember(3)] public int times;
		[ProtoMember(4)] public int last_challenge_time;
		[ProtoMember(5)] public int challenge_time_reset_times;
		[ProtoMember(6)] public int challenge_times_reset_times;
		[ProtoMember(7)] public List<t_peak_arena_formation_hero_id> defend_formation_list = new List<t_peak_arena_formation_hero_id>();
		[ProtoMember(8)] public List<t_peak_arena_target> arena_targets = new List<t_peak_arena_target>();
	}

	[ProtoContract]
	public class t_peak_arena_rank_player
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int avatar;
		[ProtoMember(5)] public int rank;
	}

	/// <summary>
	/// old_rank is tag 9 and new_rank is tag 10, the reverse of their order in
	/// t_arena_battle_record.
	/// </summary>
	[ProtoContract]
	public class t_peak_arena_battle_record
	{
		[ProtoMember(1)] public int attacker_id;
		[ProtoMember(2)] public string attacker_nick;
		[ProtoMember(3)] public int attacker_level;
		[ProtoMember(4)] public int attacker_avatar;
		[ProtoMember(5)] public string defender_nick;
		[ProtoMember(6)] public int defender_level;
		[ProtoMember(7)] public int defender_avatar;
		[ProtoMember(8)] public int battle_result;
		[ProtoMember(9)] public int old_rank;
		[ProtoMember(10)] public int new_rank;
	}

	[ProtoContract]
	public class m_peak_arena_info_toc
	{
		[ProtoMember(1)] public List<t_peak_arena_state> arena_state = new List<t_peak_arena_state>();
	}

	/// <summary>
	/// Sends the target's player id and one id list per formation.
	/// </summary>
	[ProtoContract]
	public class m_peak_arena_challenge_tos
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public List<t_peak_arena_formation_hero_id> formation_list = new List<t_peak_arena_formation_hero_id>();
	}

	/// <summary>
	/// Returns full p_hero records for each formation, with a seed and timestamp as in the arena
	/// challenge reply.
	/// </summary>
	[ProtoContract]
	public class m_peak_arena_challenge_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int seed;
		[ProtoMember(3)] public int timestamp;
		[ProtoMember(4)] public List<t_peak_arena_formation> formation_list = new List<t_peak_arena_formation>();
	}

	/// <summary>
	/// Carries only a result, where the arena result reply also returns battle_result and the arena
	/// state.
	/// </summary>
	[ProtoContract]
	public class m_peak_arena_challenge_result_toc
	{
		[ProtoMember(1)] public int result;
	}

	[ProtoContract]
	public class m_peak_arena_battle_record_list_toc
	{
		[ProtoMember(1)] public List<t_peak_arena_battle_record> battle_record_list = new List<t_peak_arena_battle_record>();
	}

	[ProtoContract]
	public class m_peak_arena_battle_record_toc
	{
		[ProtoMember(1)] public int result;
	}

	[ProtoContract]
	public class m_peak_arena_change_target_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_peak_arena_state> arena_state = new List<t_peak_arena_state>();
	}

	/// <summary>
	/// Returns the defender formations as id lists, the same wrapper the change request sends.
	/// </summary>
	[ProtoContract]
	public class m_peak_arena_change_defender_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_peak_arena_formation_hero_id> formation_list = new List<t_peak_arena_formation_hero_id>();
	}

	[ProtoContract]
	public class m_peak_arena_rank_list_toc
	{
		[ProtoMember(1)] public List<t_peak_arena_rank_player> rank_players = new List<t_peak_arena_rank_player>();
	}

	[ProtoContract]
	public class m_peak_arena_rank_player_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_peak_arena_target> arena_rank_player = new List<t_peak_arena_target>();
	}

	[ProtoContract]
	public class m_peak_arena_get_award_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_player> player_change = new List<p_player>();
	}

	/// <summary>
	/// The time reset and times reset replies differ in name by one letter and have the same fields
	/// and tags.
	/// </summary>
	[ProtoContract]
	public class m_peak_arena_challenge_time_reset_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_peak_arena_state> arena_state = new List<t_peak_arena_state>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_peak_arena_challenge_times_reset_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_peak_arena_state> arena_state = new List<t_peak_arena_state>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}
}
