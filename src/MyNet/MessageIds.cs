/*
 * Maps protobuf message types to numeric packet ids, and ids to the model type that reads a reply.
 * The maps are filled once in the static constructor. GetId stamps an outgoing message with its
 * id, GetRequest finds the request type for an id, and GetModel gives
 * MyNetManager.FindControllerHandler the type to build for an incoming packet. Ids fall in blocks
 * by feature, such as 13001 to 13006 for goods and 19001 to 19012 for arena.
 */
using System;
using System.Collections.Generic;
using model;
using proto;

namespace MyNet
{
	/// <summary>
	/// Packet types of the messages and the model that handles each reply, shared with the server
	/// stand-in. A request and its reply share one id; a push has no request.
	/// </summary>
	public static class MessageIds
	{
		/// <summary>
		/// Request and reply types both map to the same id, so a type's id is found whichever way
		/// it travels.
		/// </summary>
		static readonly Dictionary<Type, int> _Ids = new Dictionary<Type, int>();
		/// <summary>
		/// Only ids with a request type appear here, so push ids such as 16004 are absent.
		/// </summary>
		static readonly Dictionary<int, Type> _Requests = new Dictionary<int, Type>();
		/// <summary>
		/// Every registered id gets an entry, even when its model is null, as for 15001.
		/// </summary>
		static readonly Dictionary<int, Type> _Models = new Dictionary<int, Type>();

		static MessageIds()
		{
			// Each entry gives the id, then the request type, the reply type and the model type.
			Add(10001, typeof(m_login_tos), typeof(m_login_toc), typeof(LoginModel));
			Add(10002, typeof(m_player_change_name_tos), typeof(m_player_change_name_toc), typeof(PlayerChangeNameModel));
			Add(10003, typeof(m_player_change_avatar_tos), typeof(m_player_change_avatar_toc), typeof(PlayerChangeAvatarModel));

			Add(12001, typeof(m_hero_get_hero_list_tos), typeof(m_hero_get_hero_list_toc), typeof(HeroListModel));
			Add(12002, typeof(m_hero_get_formation_tos), typeof(m_hero_get_formation_toc), typeof(HeroFormationModel));
			Add(12003, typeof(m_hero_equip_on_tos), typeof(m_hero_equip_on_toc), typeof(HeroEquipOnModel));
			// 12011 and 12012 share HeroAwakenModel, so both replies are read by the same model
			// type.
			Add(12011, typeof(m_hero_upgrade_stage_tos), typeof(m_hero_upgrade_stage_toc), typeof(HeroAwakenModel));
			Add(12012, typeof(m_hero_revolution_tos), typeof(m_hero_revolution_toc), typeof(HeroAwakenModel));

			Add(13001, typeof(m_goods_list_tos), typeof(m_goods_list_toc), typeof(GoodsListModel));
			Add(13002, typeof(m_goods_use_tos), typeof(m_goods_use_toc), typeof(GoodsUseModel));
			Add(13003, typeof(m_goods_sell_tos), typeof(m_goods_sell_toc), typeof(GoodsSellModel));
			Add(13004, typeof(m_goods_compose_tos), typeof(m_goods_compose_toc), typeof(GoodsComposeModel));
			Add(13005, typeof(m_goods_open_box_tos), typeof(m_goods_open_box_toc), typeof(GoodsOpenBoxModel));
			Add(13006, typeof(m_goods_shop_info_tos), typeof(m_goods_shop_info_toc), typeof(ShopInfoModel));

			Add(14001, typeof(m_dungeon_enter_tos), typeof(m_dungeon_enter_toc), typeof(DungeonEnterModel));
			Add(14002, typeof(m_dungeon_state_tos), typeof(m_dungeon_state_toc), typeof(DungeonStateModel));
			// Only a request is registered, so sending works, but a packet with this id finds no
			// model and FindControllerHandler logs an error instead.
			Add(15001, typeof(m_tower_enter_tos), null, null);

			Add(16001, typeof(m_mail_list_tos), typeof(m_mail_list_toc), typeof(MailListModel));
			Add(16002, typeof(m_mail_read_tos), typeof(m_mail_read_toc), typeof(MailReadModel));
			Add(16003, typeof(m_mail_get_attachment_tos), typeof(m_mail_get_attachment_toc), typeof(MailGetAttachmentsModel));
			// A null request marks a push from the server: only the reply's id and the model are
			// registered.
			Add(16004, null, typeof(m_mail_has_new_toc), typeof(MailNotifyModel));

			Add(17001, typeof(m_daily_activity_state_tos), typeof(m_daily_activity_state_toc), typeof(DailyActivityStateModel));
			Add(17002, typeof(m_daily_activity_award_tos), typeof(m_daily_activity_award_toc), typeof(DailyActivityAwardModel));
			Add(17003, typeof(m_daily_activity_finish_tos), typeof(m_daily_activity_finish_toc), typeof(DailyActivityFinishModel));

			Add(18001, typeof(m_day_login_state_tos), typeof(m_day_login_state_toc), typeof(DayLoginStateModel));
			Add(18002, typeof(m_day_login_get_gift_tos), typeof(m_day_login_get_gift_toc), typeof(DayLoginGetGiftModel));
			Add(18011, typeof(m_growth_fund_state_tos), typeof(m_growth_fund_state_toc), typeof(GrowthFundStateModel));
			Add(18012, typeof(m_growth_fund_buy_tos), typeof(m_growth_fund_buy_toc), typeof(GrowthFundBuyModel));
			Add(18013, typeof(m_growth_fund_get_award_tos), typeof(m_growth_fund_get_award_toc), typeof(GrowthFundGetAwardModel));
			// Like 15001, both maze ids register a request with no reply or model.
			Add(18021, typeof(m_maze_score_award_get_tos), null, null);
			Add(18022, typeof(m_maze_treasure_open_tos), null, null);
			Add(18026, typeof(m_destiny_state_tos), typeof(m_destiny_state_toc), typeof(DestinyStateModel));
			Add(18027, typeof(m_destiny_get_award_tos), typeof(m_destiny_get_award_toc), typeof(DestinyGetAwardModel));
			Add(18028, null, typeof(m_destiny_has_award_toc), typeof(DestinyHasAwardModel));

			Add(19001, typeof(m_arena_info_tos), typeof(m_arena_info_toc), typeof(ArenaInfoModel));
			Add(19002, typeof(m_arena_challenge_tos), typeof(m_arena_challenge_toc), typeof(ArenaChallengeModel));
			Add(19003, null, typeof(m_arena_challenge_result_toc), typeof(ArenaChallengeResultModel));
			Add(19004, typeof(m_arena_challenge_time_reset_tos), typeof(m_arena_challenge_time_reset_toc), typeof(ArenaChallengeTimeResetModel));
			Add(19005, typeof(m_arena_challenge_times_reset_tos), typeof(m_arena_challenge_times_reset_toc), typeof(ArenaChallengeTimesResetModel));
			Add(19006, typeof(m_arena_battle_record_list_tos), typeof(m_arena_battle_record_list_toc), typeof(ArenaBattleRecordListModel));
			Add(19007, typeof(m_arena_battle_record_tos), typeof(m_arena_battle_record_toc), typeof(ArenaBattleRecordModel));
			Add(19008, typeof(m_arena_change_target_tos), typeof(m_arena_change_target_toc), typeof(ArenaChangeTargetModel));
			Add(19009, null, typeof(m_arena_battle_record_update_toc), typeof(ArenaBattleRecordUpdateModel));
			Add(19010, typeof(m_arena_change_defender_tos), typeof(m_arena_change_defender_toc), typeof(ArenaChangeDefenderModel));
			Add(19011, typeof(m_arena_rank_list_tos), typeof(m_arena_rank_list_toc), typeof(ArenaRankListModel));
			Add(19012, typeof(m_arena_rank_player_tos), typeof(m_arena_rank_player_toc), typeof(ArenaRankPlayerModel));

			Add(20101, typeof(m_chat_chat_tos), typeof(m_chat_chat_toc), typeof(ChatSendMsgModel));
			// Chat has pushes for incoming messages, new-message notices and two kinds of notice,
			// each with its own model.
			Add(20102, null, typeof(m_chat_msg_toc), typeof(ChatRecvMsgModel));
			Add(20103, typeof(m_chat_channel_open_tos), typeof(m_chat_channel_open_toc), typeof(ChatOpenChannelsModel));
			Add(20104, typeof(m_chat_channel_close_tos), typeof(m_chat_channel_close_toc), typeof(ChatCloseChannelsModel));
			Add(20105, null, typeof(m_chat_has_new_toc), typeof(ChatNewMsgNoticeModel));
			Add(20106, null, typeof(m_chat_notice_toc), typeof(SystemNoticeModel));
			Add(20107, null, typeof(m_chat_notice_string_toc), typeof(GMNoticeModel));

			Add(21001, typeof(m_rank_list_tos), typeof(m_rank_list_toc), typeof(RankListModel));

			Add(23001, typeof(m_robpit_challenge_tos), typeof(m_robpit_challenge_toc), typeof(RobpitChallengeModel));

			Add(25001, typeof(m_peak_arena_info_tos), typeof(m_peak_arena_info_toc), typeof(PeakArenaInfoModel));
			Add(25002, typeof(m_peak_arena_challenge_tos), typeof(m_peak_arena_challenge_toc), typeof(PeakArenaChallengeModel));
			Add(25003, null, typeof(m_peak_arena_challenge_result_toc), typeof(PeakArenaChallengeResultModel));
			Add(25004, typeof(m_peak_arena_battle_record_list_tos), typeof(m_peak_arena_battle_record_list_toc), typeof(PeakArenaBattleRecordListModel));
			// 25005 is a push that carries a battle record detail. Its record list, 25004, is
			// requested.
			Add(25005, null, typeof(m_peak_arena_battle_record_toc), typeof(PeakArenaRecordDetailModel));
			Add(25006, typeof(m_peak_arena_change_target_tos), typeof(m_peak_arena_change_target_toc), typeof(PeakArenaChangeTargetModel));
			Add(25007, typeof(m_peak_arena_change_defender_tos), typeof(m_peak_arena_change_defender_toc), typeof(PeakArenaChangeDefenderModel));
			Add(25008, typeof(m_peak_arena_rank_list_tos), typeof(m_peak_arena_rank_list_toc), typeof(PeakArenaRanklistModel));
			Add(25009, typeof(m_peak_arena_rank_player_tos), typeof(m_peak_arena_rank_player_toc), typeof(PeakArenaRankPlayerDetailModel));
			Add(25010, typeof(m_peak_arena_get_award_tos), typeof(m_peak_arena_get_award_toc), typeof(PeakArenaGetAwardModel));
			Add(25011, typeof(m_peak_arena_challenge_time_reset_tos), typeof(m_peak_arena_challenge_time_reset_toc), typeof(PeakArenaTimeResetModel));
			Add(25012, typeof(m_peak_arena_challenge_times_reset_tos), typeof(m_peak_arena_challenge_times_reset_toc), typeof(PeakArenaTimesResetModel));
		}

		/// <summary>
		/// Dictionary indexer assignment overwrites, so a type registered twice keeps the later id,
		/// and an id registered twice keeps the later model.
		/// </summary>
		static void Add(int id, Type request, Type reply, Type model)
		{
			if (request != null)
			{
				_Ids[request] = id;
				_Requests[id] = request;
			}
			if (reply != null)
			{
				_Ids[reply] = id;
			}
			_Models[id] = model;
		}

		public static int GetId(Type message)
		{
			// Uses the indexer, so an unregistered type throws KeyNotFoundException.
			return _Ids[message];
		}

		public static Type GetRequest(int id)
		{
			Type type = null;
			// Null for unknown ids and for push-only ids.
			_Requests.TryGetValue(id, out type);
			return type;
		}

		public static Type GetModel(int id)
		{
			Type type = null;
			// Null both for unknown ids and for ids registered with a null model.
			_Models.TryGetValue(id, out type);
			return type;
		}
	}
}
