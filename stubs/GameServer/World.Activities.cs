// Stand-in for the game's server: the activities' states (destiny awards, seven-day login, growth fund, daily tasks, maze) and their claims.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	public static partial class Result
	{
		public const int AlreadyBought = 80;
	}

	/// <summary>
	/// The seven-day login: opened days_ago days before the world started, the gold charged on
	/// each day and the days whose gift was claimed.
	/// </summary>
	public class DayLoginState
	{
		public int days_ago;
		public List<int> charges = new List<int>();
		public List<int> claimed = new List<int>();
	}

	public partial class World
	{
		public List<t_destiny_award_state> destiny = new List<t_destiny_award_state>();
		public DayLoginState day_login = new DayLoginState();
		// State 3 is bought.
		public t_growth_fund_state growth_fund = new t_growth_fund_state();
		public t_daily_activity_state daily_activity = new t_daily_activity_state();
		public List<t_daily_activity> daily_tasks = new List<t_daily_activity>();
		// The maze's score awards taken and treasures opened; the maze itself lies outside this slice.
		public List<int> maze_awards = new List<int>();
		public int maze_treasures;

		readonly DateTime _Started = DateTime.Today;

		/// <summary>
		/// After the login's reply, tells the client that logged in when a destiny award is claimable.
		/// </summary>
		void PushDestinyAward()
		{
			Client client = Current;
			After(0, () =>
			{
				if (client.Player != null && destiny.Exists(award => award.state == 1))
					Push(new m_destiny_has_award_toc(), c => c == client);
			});
		}

		object On(m_destiny_state_tos request)
		{
			m_destiny_state_toc reply = new m_destiny_state_toc();
			reply.award_state_list.AddRange(destiny);
			return reply;
		}

		object On(m_destiny_get_award_tos request)
		{
			t_destiny_award_state award = destiny.Find(item => item.award_id == request.award_id);
			DestinyAwardConfig config = _GameConfigs.DestinyAwardConfigList.Find(item => item.id == request.award_id);
			m_destiny_get_award_toc reply = new m_destiny_get_award_toc();
			reply.result = award == null || config == null ? Result.NotFound : award.state == 2 ? Result.AlreadyClaimed : award.state != 1 ? Result.NothingToClaim : Result.Ok;
			if (reply.result == Result.Ok)
			{
				award.state = 2;
				AddGoods(config.goods_tid, config.goods_num);
			}
			reply.award_state_list.AddRange(destiny);
			return reply;
		}

		// Day 1 is the day the activity opened.
		int DayLoginDay()
		{
			return (DateTime.Today - _Started).Days + day_login.days_ago + 1;
		}

		/// <summary>
		/// 2 claimed; 1 when the gold charged on that day, today or before, reached the day's gold;
		/// else 0.
		/// </summary>
		int GiftState(DayLoginActivityConfig config)
		{
			if (day_login.claimed.Contains(config.day))
				return 2;
			return config.day <= DayLoginDay() && config.day <= day_login.charges.Count && day_login.charges[config.day - 1] >= config.gold ? 1 : 0;
		}

		object On(m_day_login_state_tos request)
		{
			int day = DayLoginDay();
			m_day_login_state_toc reply = new m_day_login_state_toc
			{
				day = day,
				charge_gold = day <= day_login.charges.Count ? day_login.charges[day - 1] : 0,
				today_end_time = (int)new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeSeconds(),
			};
			_GameConfigs.DayLoginConfigList.ForEach(config => reply.gift_state.Add(new t_day_login_gift_state { day = config.day, state = GiftState(config) }));
			return reply;
		}

		object On(m_day_login_get_gift_tos request)
		{
			DayLoginActivityConfig config = _GameConfigs.DayLoginConfigList.Find(item => item.day == request.day);
			m_day_login_get_gift_toc reply = new m_day_login_get_gift_toc();
			reply.result = config == null ? Result.NotFound : GiftState(config) == 2 ? Result.AlreadyClaimed : GiftState(config) != 1 ? Result.NothingToClaim : Result.Ok;
			if (reply.result == Result.Ok)
			{
				day_login.claimed.Add(config.day);
				AddGoods(config.goods_tid, config.goods_num);
			}
			return reply;
		}

		object On(m_growth_fund_state_tos request)
		{
			return new m_growth_fund_state_toc { state = growth_fund };
		}

		object On(m_growth_fund_buy_tos request)
		{
			int gold = MyConfigManager.Load<GrowthConfigJsonData>("growth_fund").rules.gold;
			m_growth_fund_buy_toc reply = new m_growth_fund_buy_toc { state = growth_fund };
			reply.result = growth_fund.state == 3 ? Result.AlreadyBought : CurrentPlayer.gold < gold ? Result.NotEnoughGold : Result.Ok;
			if (reply.result == Result.Ok)
			{
				CurrentPlayer.gold -= gold;
				growth_fund.state = 3;
				growth_fund.buy_level = CurrentPlayer.level;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// An award of the bought fund at or above the level it was bought at, once the player has
		/// its level.
		/// </summary>
		object On(m_growth_fund_get_award_tos request)
		{
			GrowthFundAwardConfig award = _GameConfigs.GrowthFundAwardList.Find(item => item.award_id == request.award_id);
			m_growth_fund_get_award_toc reply = new m_growth_fund_get_award_toc { state = growth_fund };
			if (award == null)
				reply.result = Result.NotFound;
			else if (growth_fund.state != 3 || award.level < growth_fund.buy_level)
				reply.result = Result.NothingToClaim;
			else if (CurrentPlayer.level < award.level)
				reply.result = Result.LevelTooLow;
			else if (growth_fund.got_list.Contains(award.award_id))
				reply.result = Result.AlreadyClaimed;
			else
			{
				growth_fund.got_list.Add(award.award_id);
				CurrentPlayer.gold += award.gold;
				reply.result = Result.Ok;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		object On(m_daily_activity_state_tos request)
		{
			m_daily_activity_state_toc reply = new m_daily_activity_state_toc { state = daily_activity };
			reply.activity_list.AddRange(daily_tasks);
			return reply;
		}

		/// <summary>
		/// A finished task is claimed: its activity points, money, exp, energy and goods (ids of
		/// money count as money) are added.
		/// </summary>
		object On(m_daily_activity_finish_tos request)
		{
			t_daily_activity task = daily_tasks.Find(item => item.activity_id == request.activity_id);
			TodolistConfig config = _GameConfigs.TodolistConfigList.Find(item => item.id == request.activity_id);
			m_daily_activity_finish_toc reply = new m_daily_activity_finish_toc { state = daily_activity };
			reply.result = task == null || config == null ? Result.NotFound : task.state == 2 ? Result.AlreadyClaimed : task.state != 1 ? Result.NothingToClaim : Result.Ok;
			if (reply.result == Result.Ok)
			{
				task.state = 2;
				daily_activity.act_value += config.act_value;
				AwardData award = new AwardData { coin = config.coin, gold = config.gold, exp = config.exp, power = config.power, goods_tid = (int[])config.goods_tid.Clone(), goods_num = config.goods_num };
				award.ConvertGoodsToMoney();
				CurrentPlayer.coin += award.coin;
				CurrentPlayer.gold += award.gold;
				CurrentPlayer.energy += award.power;
				AddGoods(award.goods_tid, award.goods_num);
				AddExp(award.exp);
				reply.player_change.Add(CurrentPlayer);
			}
			reply.activity_list.AddRange(daily_tasks);
			return reply;
		}

		/// <summary>
		/// The milestone after the last claimed one, once the activity points reach it.
		/// </summary>
		object On(m_daily_activity_award_tos request)
		{
			int next = daily_activity.award_id_list.Count == 0 ? 1 : daily_activity.award_id_list.Max() + 1;
			TodoAwardListConfig award = _GameConfigs.TodoAwardConfigList.Find(item => item.id == next);
			m_daily_activity_award_toc reply = new m_daily_activity_award_toc { state = daily_activity };
			reply.result = award == null || daily_activity.act_value < award.activity ? Result.NothingToClaim : Result.Ok;
			if (reply.result == Result.Ok)
			{
				daily_activity.award_id_list.Add(next);
				AddGoods(award.goods_tid, award.goods_num);
			}
			reply.activity_list.AddRange(daily_tasks);
			return reply;
		}

		object On(m_maze_score_award_get_tos request)
		{
			MazeScoreAwardConfig award = GameConfigCollection.Rules<MazeScoreAwardConfig>("maze_score_award").Find(item => item.id == request.id);
			if (award != null && !maze_awards.Contains(award.id))
			{
				maze_awards.Add(award.id);
				AddGoods(award.goods_tid, award.goods_num);
			}
			return null;
		}

		object On(m_maze_treasure_open_tos request)
		{
			maze_treasures++;
			return null;
		}
	}
}
