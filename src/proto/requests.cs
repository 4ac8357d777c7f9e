/*
 * Protobuf-net request contracts, one per line, grouped by feature. A type with no members encodes
 * to zero bytes, so that request carries no data beyond its arrival. Tags count from 1 within each
 * type and are the wire field numbers, so changing them breaks agreement with the other side.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace proto
{
	/// <summary>
	/// The name change request sends the new name as a string, and the avatar request sends an int.
	/// </summary>
	[ProtoContract] public class m_player_change_name_tos { [ProtoMember(1)] public string name; }
	[ProtoContract] public class m_player_change_avatar_tos { [ProtoMember(1)] public int avatar; }

	[ProtoContract] public class m_hero_get_hero_list_tos { }
	[ProtoContract] public class m_hero_get_formation_tos { }
	[ProtoContract] public class m_hero_equip_on_tos { [ProtoMember(1)] public int goods_id; [ProtoMember(2)] public int hero_id; }

	/// <summary>
	/// location selects which goods list to fetch. Its values are not defined in these contracts.
	/// </summary>
	[ProtoContract] public class m_goods_list_tos { [ProtoMember(1)] public int location; }
	[ProtoContract] public class m_goods_sell_tos { [ProtoMember(1)] public int goods_id; [ProtoMember(2)] public int num; }
	[ProtoContract] public class m_goods_compose_tos { [ProtoMember(1)] public int compose_id; [ProtoMember(2)] public int num; }
	[ProtoContract] public class m_goods_open_box_tos { [ProtoMember(1)] public int goods_id; }
	/// <summary>
	/// Asks by shop_id. The returned t_goods_shop_info also carries a shop_id.
	/// </summary>
	[ProtoContract] public class m_goods_shop_info_tos { [ProtoMember(1)] public int shop_id; }

	/// <summary>
	/// The dungeon and tower enter requests have the same shape: a target id, a type and the hero
	/// ids, in tags 1 to 3.
	/// </summary>
	[ProtoContract] public class m_dungeon_enter_tos { [ProtoMember(1)] public int dungeon_id; [ProtoMember(2)] public int type; [ProtoMember(3)] public List<int> hero_ids = new List<int>(); }
	[ProtoContract] public class m_dungeon_state_tos { }
	[ProtoContract] public class m_tower_enter_tos { [ProtoMember(1)] public int stage_id; [ProtoMember(2)] public int type; [ProtoMember(3)] public List<int> hero_ids = new List<int>(); }

	[ProtoContract] public class m_mail_list_tos { }
	[ProtoContract] public class m_mail_read_tos { [ProtoMember(1)] public int id; }
	[ProtoContract] public class m_mail_get_attachment_tos { [ProtoMember(1)] public int id; }

	[ProtoContract] public class m_daily_activity_state_tos { }
	[ProtoContract] public class m_daily_activity_award_tos { }
	/// <summary>
	/// Of the three daily activity requests, only finish names an activity.
	/// </summary>
	[ProtoContract] public class m_daily_activity_finish_tos { [ProtoMember(1)] public int activity_id; }

	[ProtoContract] public class m_day_login_state_tos { }
	/// <summary>
	/// The gift claim names a day, while the growth fund and destiny claims name an award_id.
	/// </summary>
	[ProtoContract] public class m_day_login_get_gift_tos { [ProtoMember(1)] public int day; }
	[ProtoContract] public class m_growth_fund_state_tos { }
	[ProtoContract] public class m_growth_fund_buy_tos { }
	[ProtoContract] public class m_growth_fund_get_award_tos { [ProtoMember(1)] public int award_id; }
	[ProtoContract] public class m_maze_score_award_get_tos { [ProtoMember(1)] public int id; }
	[ProtoContract] public class m_maze_treasure_open_tos { }
	[ProtoContract] public class m_destiny_state_tos { }
	[ProtoContract] public class m_destiny_get_award_tos { [ProtoMember(1)] public int award_id; }

	[ProtoContract] public class m_arena_info_tos { }
	/// <summary>
	/// The arena challenge sends one flat hero id list, where m_peak_arena_challenge_tos sends one
	/// list per formation.
	/// </summary>
	[ProtoContract] public class m_arena_challenge_tos { [ProtoMember(1)] public int player_id; [ProtoMember(2)] public List<int> hero_ids = new List<int>(); }
	[ProtoContract] public class m_arena_rank_player_tos { [ProtoMember(1)] public int player_id; }
	[ProtoContract] public class m_arena_challenge_time_reset_tos { }
	[ProtoContract] public class m_arena_challenge_times_reset_tos { }
	[ProtoContract] public class m_arena_battle_record_list_tos { }
	[ProtoContract] public class m_arena_battle_record_tos { [ProtoMember(1)] public int id; }
	[ProtoContract] public class m_arena_change_target_tos { }
	/// <summary>
	/// The arena defender list is flat, while m_peak_arena_change_defender_tos below wraps its ids
	/// per formation.
	/// </summary>
	[ProtoContract] public class m_arena_change_defender_tos { [ProtoMember(1)] public List<int> hero_ids = new List<int>(); }
	[ProtoContract] public class m_arena_rank_list_tos { }

	/// <summary>
	/// channel is an int, matching p_chat_msg.channel.
	/// </summary>
	[ProtoContract] public class m_chat_chat_tos { [ProtoMember(1)] public int channel; [ProtoMember(2)] public string content; }
	[ProtoContract] public class m_chat_channel_open_tos { }
	[ProtoContract] public class m_chat_channel_close_tos { }

	/// <summary>
	/// The requested rank type. m_rank_list_toc also carries a type, which RankListModel passes to
	/// the rank screen.
	/// </summary>
	[ProtoContract] public class m_rank_list_tos { [ProtoMember(1)] public int type; }

	/// <summary>
	/// Names a tree and a pit. The challenge reply handled by RobpitChallengeModel carries result,
	/// challenge_time and seed.
	/// </summary>
	[ProtoContract] public class m_robpit_challenge_tos { [ProtoMember(1)] public int tree_id; [ProtoMember(2)] public int pit_id; }

	[ProtoContract] public class m_peak_arena_info_tos { }
	[ProtoContract] public class m_peak_arena_battle_record_list_tos { }
	[ProtoContract] public class m_peak_arena_change_target_tos { }
	/// <summary>
	/// Sends one t_peak_arena_formation_hero_id for each defending formation.
	/// </summary>
	[ProtoContract] public class m_peak_arena_change_defender_tos { [ProtoMember(1)] public List<t_peak_arena_formation_hero_id> formation_list = new List<t_peak_arena_formation_hero_id>(); }
	[ProtoContract] public class m_peak_arena_rank_list_tos { }
	[ProtoContract] public class m_peak_arena_rank_player_tos { [ProtoMember(1)] public int player_id; }
	[ProtoContract] public class m_peak_arena_get_award_tos { }
	/// <summary>
	/// These two reset requests have no fields and differ in name by one letter, like their
	/// replies.
	/// </summary>
	[ProtoContract] public class m_peak_arena_challenge_time_reset_tos { }
	[ProtoContract] public class m_peak_arena_challenge_times_reset_tos { }
}
