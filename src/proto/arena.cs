/*
 * Protobuf-net contracts for the arena: the player's own state with its target list, rank lists,
 * battle records and challenge replies. The file also holds the generic rank list reply that
 * RankListModel reads. Several replies return the refreshed arena_state list together with
 * player_change, so one reply carries both the new arena data and the new player values.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// An opponent offered for a challenge. Its heroes are p_hero_base summaries, not full p_hero
	/// records.
	/// </summary>
	[ProtoContract]
	public class t_arena_target
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public int avatar;
		[ProtoMember(4)] public int level;
		[ProtoMember(5)] public int rank;
		[ProtoMember(6)] public int succ_times;
		[ProtoMember(7)] public int force;
		[ProtoMember(8)] public string guild_name;
		[ProtoMember(9)] public List<p_hero_base> heros = new List<p_hero_base>();
	}

	[ProtoContract]
	public class t_arena_state
	{
		[ProtoMember(1)] public int rank;
		[ProtoMember(2)] public int times;
		[ProtoMember(3)] public int last_challenge_time;
		[ProtoMember(4)] public List<int> defend_hero_ids = new List<int>();
		[ProtoMember(5)] public List<t_arena_target> arena_targets = new List<t_arena_target>();
	}

	/// <summary>
	/// A slimmer row than t_arena_target, used only by m_arena_rank_list_toc.
	/// </summary>
	[ProtoContract]
	public class t_arena_rank_player
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public int level;
		[ProtoMember(4)] public int avatar;
		[ProtoMember(5)] public int rank;
	}

	/// <summary>
	/// Here new_rank takes tag 4 and old_rank takes tag 5. m_arena_battle_record_tos also carries
	/// an id field, and m_arena_battle_record_toc returns p_battle_record entries.
	/// </summary>
	[ProtoContract]
	public class t_arena_battle_record
	{
		[ProtoMember(1)] public string attacker_nick;
		[ProtoMember(2)] public string defender_nick;
		[ProtoMember(3)] public int battle_result;
		[ProtoMember(4)] public int new_rank;
		[ProtoMember(5)] public int old_rank;
		[ProtoMember(6)] public int id;
	}

	/// <summary>
	/// One row of the generic rank list reply. This contract does not fix what data1 and data2
	/// mean.
	/// </summary>
	[ProtoContract]
	public class t_rank_info
	{
		[ProtoMember(1)] public int player_id;
		[ProtoMember(2)] public string nick;
		[ProtoMember(3)] public int rank;
		[ProtoMember(4)] public int data1;
		[ProtoMember(5)] public int data2;
	}

	[ProtoContract]
	public class m_arena_info_toc
	{
		[ProtoMember(1)] public List<t_arena_state> arena_state = new List<t_arena_state>();
	}

	/// <summary>
	/// Unlike the target list, the challenge reply brings full p_hero records, along with a seed
	/// and a timestamp.
	/// </summary>
	[ProtoContract]
	public class m_arena_challenge_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int seed;
		[ProtoMember(3)] public int timestamp;
		[ProtoMember(4)] public List<p_hero> heros = new List<p_hero>();
	}

	[ProtoContract]
	public class m_arena_challenge_result_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public int battle_result;
		[ProtoMember(3)] public List<t_arena_state> arena_state = new List<t_arena_state>();
	}

	/// <summary>
	/// This reply and m_arena_challenge_times_reset_toc below differ in name by one letter and have
	/// the same three fields and tags, so take care to pick the right one.
	/// </summary>
	[ProtoContract]
	public class m_arena_challenge_time_reset_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_arena_state> arena_state = new List<t_arena_state>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_arena_challenge_times_reset_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_arena_state> arena_state = new List<t_arena_state>();
		[ProtoMember(3)] public List<p_player> player_change = new List<p_player>();
	}

	[ProtoContract]
	public class m_arena_battle_record_list_toc
	{
		[ProtoMember(1)] public List<t_arena_battle_record> battle_records = new List<t_arena_battle_record>();
	}

	[ProtoContract]
	public class m_arena_battle_record_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<p_battle_record> battle_record = new List<p_battle_record>();
	}

	[ProtoContract]
	public class m_arena_change_target_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_arena_state> arena_state = new List<t_arena_state>();
	}

	/// <summary>
	/// It has no fields, so it encodes to zero bytes.
	/// </summary>
	[ProtoContract]
	public class m_arena_battle_record_update_toc
	{
	}

	[ProtoContract]
	public class m_arena_change_defender_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<int> hero_ids = new List<int>();
	}

	[ProtoContract]
	public class m_arena_rank_list_toc
	{
		[ProtoMember(1)] public List<t_arena_rank_player> rank_players = new List<t_arena_rank_player>();
	}

	[ProtoContract]
	public class m_arena_rank_player_toc
	{
		[ProtoMember(1)] public int result;
		[ProtoMember(2)] public List<t_arena_target> arena_rank_player = new List<t_arena_target>();
	}

	/// <summary>
	/// When the rank info screen is on top, RankListModel passes type, rank_list and player_rank to
	/// UIRankInfo.SetRank. player_rank stays null if a reply omits it.
	/// </summary>
	[ProtoContract]
	public class m_rank_list_toc
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public List<t_rank_info> rank_list = new List<t_rank_info>();
		[ProtoMember(3)] public t_rank_info player_rank;
	}
}
