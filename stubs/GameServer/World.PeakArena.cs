// Stand-in for the game's server: the peak arena (state, defence line-ups, targets and the challenge with its outcome
// pushed after the battle scene, rank list, player tips, records, resets, award) among the other players of the world.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	public static partial class Result
	{
		public const int NotATarget = 60;
	}

	/// <summary>
	/// The player's peak arena: rank, the score its award band has paid in since score_time, challenges and resets used,
	/// wins and the targets picked last. The three defence line-ups are the formations 21-23.
	/// </summary>
	public class PeakArenaState
	{
		public int rank;
		public int score;
		public int score_time;
		public int times;
		public int last_challenge_time;
		public int time_resets;
		public int times_resets;
		public int wins;
		public List<int> targets = new List<int>();
	}

	public partial class World
	{
		const int PeakLineUps = 3;
		const int PeakTargetCount = 3;
		// Targets are drawn from this many rivals nearest above the player.
		const int PeakTargetWindow = 5;

		public PeakArenaState peak = new PeakArenaState();
		public List<ArenaRecord> peak_records = new List<ArenaRecord>();

		static int Now
		{
			get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
		}

		object On(m_peak_arena_info_tos request)
		{
			m_peak_arena_info_toc reply = new m_peak_arena_info_toc();
			reply.arena_state.Add(PeakStateInfo());
			return reply;
		}

		/// <summary>
		/// Three line-ups of the player's own heroes, each hero in one of them at most (0 an empty slot), stored as the
		/// formations 21-23; the reply carries the line-ups stored after the request.
		/// </summary>
		object On(m_peak_arena_change_defender_tos request)
		{
			m_peak_arena_change_defender_toc reply = new m_peak_arena_change_defender_toc();
			reply.result = PeakLineUpsValid(request.formation_list, false) ? Result.Ok : Result.BadFormation;
			for (int i = 0; i < PeakLineUps && reply.result == Result.Ok; i++)
			{
				formations.RemoveAll(formation => formation.type == (int)BattleType.PeakArena_Defend_1 + i);
				formations.Add(new t_hero_formation { type = (int)BattleType.PeakArena_Defend_1 + i, heroid = new List<int>(request.formation_list[i].hero_id) });
			}
			for (int i = 0; i < PeakLineUps; i++)
				reply.formation_list.Add(new t_peak_arena_formation_hero_id { hero_id = PeakDefenceIds(i) });
			return reply;
		}

		/// <summary>
		/// Three rivals drawn at random from the nearest above the player (the nearest below only while fewer than three are above).
		/// </summary>
		object On(m_peak_arena_change_target_tos request)
		{
			Random random = new Random();
			int above = others.Count(other => other.peak_rank < peak.rank);
			peak.targets = others.OrderBy(other => other.peak_rank > peak.rank).ThenBy(other => Math.Abs(other.peak_rank - peak.rank))
				.Take(Math.Max(Math.Min(above, PeakTargetWindow), PeakTargetCount)).OrderBy(other => random.Next()).Take(PeakTargetCount).Select(other => other.id).ToList();
			m_peak_arena_change_target_toc reply = new m_peak_arena_change_target_toc { result = Result.Ok };
			reply.arena_state.Add(PeakStateInfo());
			return reply;
		}

		/// <summary>
		/// A challenge of a target within the attempts and after the cooldown, with three filled line-ups of the player's
		/// own heroes. Each line-up fights the rival's of the same place; the side with the greater battle force takes the
		/// round, the player's on a tie, and two rounds win. The outcome follows once the battle scene has loaded.
		/// </summary>
		object On(m_peak_arena_challenge_tos request)
		{
			ArenaRulesConfig rules = _GameConfigs.ArenaRulesList;
			int now = Now;
			OtherPlayer rival = peak.targets.Contains(request.player_id) ? others.Find(other => other.id == request.player_id) : null;
			m_peak_arena_challenge_toc reply = new m_peak_arena_challenge_toc { timestamp = now };
			reply.result = rival == null ? Result.NotATarget
				: peak.times >= rules.challenge_times ? Result.NoTimesLeft
				: now <= peak.last_challenge_time + PeakCooldown() ? Result.CoolingDown
				: !PeakLineUpsValid(request.formation_list, true) ? Result.BadFormation : Result.Ok;
			if (reply.result != Result.Ok)
				return reply;
			peak.times++;
			peak.last_challenge_time = now;
			reply.seed = new Random().Next(1, int.MaxValue);
			int rounds = 0;
			for (int i = 0; i < PeakLineUps; i++)
			{
				t_peak_arena_formation formation = new t_peak_arena_formation();
				formation.hero_list.AddRange(PeakLineUp(rival.id, i).ConvertAll(BuildHero));
				reply.formation_list.Add(formation);
				if (Force(RecordSide(CurrentPlayer.id, request.formation_list[i].hero_id)) >= formation.hero_list.Sum(hero => hero.battle_force))
					rounds++;
			}
			int battleResult = rounds * 2 > PeakLineUps ? 1 : 0;
			Client client = Current;
			After(1, () => PeakOutcome(client, rival, battleResult));
			return reply;
		}

		/// <summary>
		/// A win over a better rank swaps the two ranks and is told to every player. The record is kept; the result and
		/// the new state go to the challenger.
		/// </summary>
		void PeakOutcome(Client client, OtherPlayer rival, int battleResult)
		{
			AccrueScore();
			int oldRank = peak.rank;
			if (battleResult == 1)
			{
				peak.wins++;
				if (rival.peak_rank < oldRank)
				{
					peak.rank = rival.peak_rank;
					rival.peak_rank = oldRank;
				}
			}
			else
				rival.peak_wins++;
			peak_records.Add(new ArenaRecord
			{
				id = peak_records.Count == 0 ? 1 : peak_records.Max(record => record.id) + 1, attacker_id = client.Player.id, defender_id = rival.id,
				battle_result = battleResult, old_rank = oldRank, new_rank = peak.rank
			});
			m_peak_arena_info_toc info = new m_peak_arena_info_toc();
			info.arena_state.Add(PeakStateInfo());
			Push(new m_peak_arena_challenge_result_toc { result = Result.Ok }, c => c == client);
			Push(info, c => c == client);
			if (peak.rank != oldRank)
				PushNotice(2, client.Player.name, peak.rank.ToString());
		}

		object On(m_peak_arena_rank_list_tos request)
		{
			m_peak_arena_rank_list_toc reply = new m_peak_arena_rank_list_toc();
			reply.rank_players.Add(PeakRankPlayer(CurrentPlayer.id));
			others.ForEach(other => reply.rank_players.Add(PeakRankPlayer(other.id)));
			reply.rank_players.Sort((x, y) => x.rank - y.rank);
			return reply;
		}

		object On(m_peak_arena_rank_player_tos request)
		{
			m_peak_arena_rank_player_toc reply = new m_peak_arena_rank_player_toc();
			reply.result = request.player_id == CurrentPlayer.id || others.Exists(other => other.id == request.player_id) ? Result.Ok : Result.UnknownPlayer;
			if (reply.result == Result.Ok)
				reply.arena_rank_player.Add(PeakTarget(request.player_id));
			return reply;
		}

		/// <summary>
		/// The battles that the player fought or defended, newest first; the ranks are the player's.
		/// </summary>
		object On(m_peak_arena_battle_record_list_tos request)
		{
			m_peak_arena_battle_record_list_toc reply = new m_peak_arena_battle_record_list_toc();
			foreach (ArenaRecord record in peak_records.Where(item => item.attacker_id == CurrentPlayer.id || item.defender_id == CurrentPlayer.id).OrderByDescending(item => item.id))
			{
				t_peak_arena_rank_player attacker = PeakRankPlayer(record.attacker_id);
				t_peak_arena_rank_player defender = PeakRankPlayer(record.defender_id);
				reply.battle_record_list.Add(new t_peak_arena_battle_record
				{
					attacker_id = attacker.player_id, attacker_nick = attacker.nick, attacker_level = attacker.level, attacker_avatar = attacker.avatar,
					defender_nick = defender.nick, defender_level = defender.level, defender_avatar = defender.avatar,
					battle_result = record.battle_result, old_rank = record.old_rank, new_rank = record.new_rank
				});
			}
			return reply;
		}

		object On(m_peak_arena_challenge_time_reset_tos request)
		{
			m_peak_arena_challenge_time_reset_toc reply = new m_peak_arena_challenge_time_reset_toc();
			reply.result = PeakReset(_GameConfigs.ArenaRulesList.challenge_time_reset_cost, ref peak.time_resets, () => peak.last_challenge_time = 0, reply.arena_state, reply.player_change);
			return reply;
		}

		object On(m_peak_arena_challenge_times_reset_tos request)
		{
			m_peak_arena_challenge_times_reset_toc reply = new m_peak_arena_challenge_times_reset_toc();
			reply.result = PeakReset(_GameConfigs.ArenaRulesList.challenge_times_reset_cost, ref peak.times_resets, () => peak.times = 0, reply.arena_state, reply.player_change);
			return reply;
		}

		/// <summary>
		/// A reset paid as the arena's; the state and the player go into the reply whatever the result.
		/// </summary>
		int PeakReset(int[] costs, ref int resets, Action reset, List<t_peak_arena_state> state, List<p_player> playerChange)
		{
			int result = Pay(costs, ref resets, reset);
			state.Add(PeakStateInfo());
			playerChange.Add(CurrentPlayer);
			return result;
		}

		/// <summary>
		/// The score is paid out in coin and starts again from nothing.
		/// </summary>
		object On(m_peak_arena_get_award_tos request)
		{
			AccrueScore();
			m_peak_arena_get_award_toc reply = new m_peak_arena_get_award_toc { result = peak.score > 0 ? Result.Ok : Result.NothingToClaim };
			if (reply.result == Result.Ok)
			{
				CurrentPlayer.coin += peak.score;
				peak.score = 0;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// Each full hour since score_time adds the award of the band that holds the rank.
		/// </summary>
		void AccrueScore()
		{
			if (peak.score_time == 0)
				peak.score_time = Now;
			int hours = (Now - peak.score_time) / 3600;
			PeakArenaAwardConfig band = _GameConfigs.PeakArenaAwardList.Find(item => peak.rank >= item.rank_start && peak.rank <= item.rank_to);
			peak.score += hours * (band != null ? band.awards : 0);
			peak.score_time += hours * 3600;
		}

		t_peak_arena_state PeakStateInfo()
		{
			AccrueScore();
			t_peak_arena_state state = new t_peak_arena_state
			{
				rank = peak.rank, score = peak.score, times = peak.times, last_challenge_time = peak.last_challenge_time,
				challenge_time_reset_times = peak.time_resets, challenge_times_reset_times = peak.times_resets
			};
			for (int i = 0; i < PeakLineUps; i++)
				state.defend_formation_list.Add(new t_peak_arena_formation_hero_id { hero_id = PeakDefenceIds(i) });
			state.arena_targets.AddRange(peak.targets.ConvertAll(PeakTarget));
			return state;
		}

		/// <summary>
		/// A VIP level that resets the arena cooldown has none, as the client reckons it.
		/// </summary>
		int PeakCooldown()
		{
			VipConfig vip = _GameConfigs.VipConfigList.Find(item => item.level == CurrentPlayer.vip_level);
			return vip != null && vip.reset_arena_cd_times != 0 ? 0 : _GameConfigs.ArenaRulesList.challenge_cd;
		}

		bool PeakLineUpsValid(List<t_peak_arena_formation_hero_id> lineUps, bool filled)
		{
			List<int> ids = lineUps.SelectMany(lineUp => lineUp.hero_id).Where(id => id != 0).ToList();
			return lineUps.Count == PeakLineUps && ids.Distinct().Count() == ids.Count && ids.All(id => heroes.Exists(hero => hero.id == id))
				&& (!filled || lineUps.All(lineUp => lineUp.hero_id.Exists(id => id != 0)));
		}

		List<int> PeakDefenceIds(int index)
		{
			t_hero_formation formation = formations.Find(item => item.type == (int)BattleType.PeakArena_Defend_1 + index);
			return formation != null ? new List<int>(formation.heroid) : new List<int>();
		}

		List<p_hero> PeakLineUp(int playerId, int index)
		{
			OtherPlayer other = others.Find(item => item.id == playerId);
			return other != null ? OtherHeroes(other, other.peak_heroes[index]) : RecordSide(playerId, PeakDefenceIds(index));
		}

		int Force(List<p_hero> side)
		{
			return side.Sum(hero => BuildHero(hero).battle_force);
		}

		t_peak_arena_rank_player PeakRankPlayer(int playerId)
		{
			OtherPlayer other = others.Find(item => item.id == playerId);
			return other != null
				? new t_peak_arena_rank_player { player_id = other.id, nick = other.nick, level = other.level, avatar = other.avatar, rank = other.peak_rank }
				: new t_peak_arena_rank_player { player_id = CurrentPlayer.id, nick = CurrentPlayer.name, level = CurrentPlayer.level, avatar = CurrentPlayer.head, rank = peak.rank };
		}

		/// <summary>
		/// A ranked player with the three defence line-ups and their battle force.
		/// </summary>
		t_peak_arena_target PeakTarget(int playerId)
		{
			OtherPlayer other = others.Find(item => item.id == playerId);
			t_peak_arena_rank_player ranked = PeakRankPlayer(playerId);
			t_peak_arena_target target = new t_peak_arena_target
			{
				player_id = ranked.player_id, nick = ranked.nick, avatar = ranked.avatar, level = ranked.level, rank = ranked.rank,
				succ_times = other != null ? other.peak_wins : peak.wins, guild_name = other != null ? other.guild : ""
			};
			for (int i = 0; i < PeakLineUps; i++)
			{
				List<p_hero> side = PeakLineUp(playerId, i);
				target.force += Force(side);
				t_peak_arena_formation_base formation = new t_peak_arena_formation_base();
				formation.hero_base_list.AddRange(side.ConvertAll(HeroBase));
				target.formation_list.Add(formation);
			}
			return target;
		}
	}
}
