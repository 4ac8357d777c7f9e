// Stand-in for the game's server: the regular arena (state, challenge and its result, resets, records, targets, defence,
// rank list, player tips), the rank info lists, and the other players of the world that they show.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	/// <summary>
	/// Another player of the world; heroes is the defence line-up (hero_tids), all heroes at the player's level; the
	/// peak arena's rank, wins and three defence line-ups beside.
	/// </summary>
	public class OtherPlayer
	{
		public int id;
		public string nick;
		public int avatar;
		public int level;
		public string guild;
		public int rank;
		public int wins;
		public int fights;
		public int power;
		public int stars;
		public List<int> heroes = new List<int>();
		public int peak_rank;
		public int peak_wins;
		public List<List<int>> peak_heroes = new List<List<int>>();
	}

	/// <summary>
	/// The player's arena: rank, challenges and resets used, wins and fights, which round of targets is shown.
	/// </summary>
	public class ArenaState
	{
		public int rank;
		public int times;
		public int last_challenge_time;
		public int time_resets;
		public int times_resets;
		public int wins;
		public int fights;
		public int target_round;
	}

	/// <summary>
	/// A battle of the player's: the ranks are the player's, heroes the player's hero ids.
	/// </summary>
	public class ArenaRecord
	{
		public int id;
		public int attacker_id;
		public int defender_id;
		public int battle_result;
		public int old_rank;
		public int new_rank;
		public int seed;
		public List<int> heroes = new List<int>();
	}

	public partial class World
	{
		const int ArenaTargetCount = 3;

		public List<OtherPlayer> others = new List<OtherPlayer>();
		public ArenaState arena = new ArenaState();
		public List<ArenaRecord> arena_records = new List<ArenaRecord>();

		object On(m_arena_info_tos request)
		{
			m_arena_info_toc reply = new m_arena_info_toc();
			reply.arena_state.Add(ArenaStateInfo());
			return reply;
		}

		/// <summary>
		/// A challenge of a known player within the attempts and after the cooldown, with the player's own heroes; the
		/// stronger line-up by battle force wins, a win over a better rank swaps the two ranks. The result and the new
		/// record follow once the battle scene has loaded.
		/// </summary>
		object On(m_arena_challenge_tos request)
		{
			ArenaRulesConfig rules = _GameConfigs.ArenaRulesList;
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			OtherPlayer rival = others.Find(other => other.id == request.player_id);
			List<p_hero> attackers = request.hero_ids.FindAll(id => id != 0).ConvertAll(id => heroes.Find(hero => hero.id == id));
			m_arena_challenge_toc reply = new m_arena_challenge_toc { timestamp = now };
			reply.result = rival == null ? Result.UnknownPlayer
				: arena.times >= rules.challenge_times ? Result.NoTimesLeft
				: now < arena.last_challenge_time + rules.challenge_cd ? Result.CoolingDown
				: attackers.Count == 0 || attackers.Contains(null) ? Result.BadFormation : Result.Ok;
			if (reply.result != Result.Ok)
				return reply;
			reply.seed = new Random().Next(1, int.MaxValue);
			reply.heros.AddRange(LineUp(rival.id).ConvertAll(BuildHero));
			int battleResult = attackers.Sum(hero => BuildHero(hero).battle_force) >= reply.heros.Sum(hero => hero.battle_force) ? 1 : 0;

			int oldRank = arena.rank;
			arena.times++;
			arena.last_challenge_time = now;
			arena.fights++;
			rival.fights++;
			if (battleResult == 1)
			{
				arena.wins++;
				if (rival.rank < oldRank)
				{
					arena.rank = rival.rank;
					rival.rank = oldRank;
				}
			}
			else
				rival.wins++;
			arena_records.Insert(0, new ArenaRecord
			{
				id = arena_records.Count == 0 ? 1 : arena_records.Max(record => record.id) + 1, attacker_id = CurrentPlayer.id, defender_id = rival.id,
				battle_result = battleResult, old_rank = oldRank, new_rank = arena.rank, seed = reply.seed, heroes = attackers.ConvertAll(hero => hero.id)
			});

			m_arena_challenge_result_toc result = new m_arena_challenge_result_toc { result = Result.Ok, battle_result = battleResult };
			result.arena_state.Add(ArenaStateInfo());
			Client client = Current;
			After(1, () =>
			{
				Push(result, c => c == client);
				Push(new m_arena_battle_record_update_toc(), c => c == client);
			});
			return reply;
		}

		object On(m_arena_challenge_time_reset_tos request)
		{
			m_arena_challenge_time_reset_toc reply = new m_arena_challenge_time_reset_toc();
			reply.result = PayReset(_GameConfigs.ArenaRulesList.challenge_time_reset_cost, ref arena.time_resets, () => arena.last_challenge_time = 0, reply.arena_state, reply.player_change);
			return reply;
		}

		object On(m_arena_challenge_times_reset_tos request)
		{
			m_arena_challenge_times_reset_toc reply = new m_arena_challenge_times_reset_toc();
			reply.result = PayReset(_GameConfigs.ArenaRulesList.challenge_times_reset_cost, ref arena.times_resets, () => arena.times = 0, reply.arena_state, reply.player_change);
			return reply;
		}

		/// <summary>
		/// The n-th reset costs the n-th price of the rules, the last price once they run out; without the gold nothing
		/// changes, else the reset is done and the new state and player go into the reply.
		/// </summary>
		int PayReset(int[] costs, ref int resets, Action reset, List<t_arena_state> state, List<p_player> playerChange)
		{
			int result = Pay(costs, ref resets, reset);
			if (result == Result.Ok)
			{
				state.Add(ArenaStateInfo());
				playerChange.Add(CurrentPlayer);
			}
			return result;
		}

		int Pay(int[] costs, ref int resets, Action reset)
		{
			int cost = costs[Math.Min(resets, costs.Length - 1)];
			if (CurrentPlayer.gold < cost)
				return Result.NotEnoughGold;
			CurrentPlayer.gold -= cost;
			resets++;
			reset();
			return Result.Ok;
		}

		object On(m_arena_battle_record_list_tos request)
		{
			m_arena_battle_record_list_toc reply = new m_arena_battle_record_list_toc();
			foreach (ArenaRecord record in arena_records)
			{
				reply.battle_records.Add(new t_arena_battle_record
				{
					id = record.id, attacker_nick = NickOf(record.attacker_id), defender_nick = NickOf(record.defender_id),
					battle_result = record.battle_result, old_rank = record.old_rank, new_rank = record.new_rank
				});
			}
			return reply;
		}

		object On(m_arena_battle_record_tos request)
		{
			ArenaRecord record = arena_records.Find(item => item.id == request.id);
			m_arena_battle_record_toc reply = new m_arena_battle_record_toc { result = record == null ? Result.NotFound : Result.Ok };
			if (record != null)
			{
				p_battle_record battle = new p_battle_record { attacker_id = record.attacker_id, seed = record.seed };
				battle.attacker_heros.AddRange(RecordSide(record.attacker_id, record.heroes).ConvertAll(BuildHero));
				battle.defender_heros.AddRange(RecordSide(record.defender_id, record.heroes).ConvertAll(BuildHero));
				reply.battle_record.Add(battle);
			}
			return reply;
		}

		/// <summary>
		/// The next targets: the other players in arena rank order, three at a time, round after round.
		/// </summary>
		object On(m_arena_change_target_tos request)
		{
			arena.target_round++;
			m_arena_change_target_toc reply = new m_arena_change_target_toc { result = Result.Ok };
			reply.arena_state.Add(ArenaStateInfo());
			return reply;
		}

		/// <summary>
		/// A defence line-up of the player's own heroes (0 an empty slot) is stored as formation 3; the reply carries
		/// the line-up stored after the request.
		/// </summary>
		object On(m_arena_change_defender_tos request)
		{
			List<int> ids = request.hero_ids.FindAll(id => id != 0);
			m_arena_change_defender_toc reply = new m_arena_change_defender_toc();
			reply.result = ids.Count == 0 || ids.Exists(id => !heroes.Exists(hero => hero.id == id)) ? Result.BadFormation : Result.Ok;
			if (reply.result == Result.Ok)
			{
				formations.RemoveAll(formation => formation.type == (int)BattleType.ArenaDefend);
				formations.Add(new t_hero_formation { type = (int)BattleType.ArenaDefend, heroid = new List<int>(request.hero_ids) });
			}
			reply.hero_ids.AddRange(DefenceIds());
			return reply;
		}

		object On(m_arena_rank_list_tos request)
		{
			m_arena_rank_list_toc reply = new m_arena_rank_list_toc();
			reply.rank_players.Add(new t_arena_rank_player { player_id = CurrentPlayer.id, nick = CurrentPlayer.name, level = CurrentPlayer.level, avatar = CurrentPlayer.head, rank = arena.rank });
			others.ForEach(other => reply.rank_players.Add(new t_arena_rank_player { player_id = other.id, nick = other.nick, level = other.level, avatar = other.avatar, rank = other.rank }));
			reply.rank_players.Sort((x, y) => x.rank - y.rank);
			return reply;
		}

		object On(m_arena_rank_player_tos request)
		{
			OtherPlayer other = others.Find(item => item.id == request.player_id);
			m_arena_rank_player_toc reply = new m_arena_rank_player_toc();
			reply.result = other != null || request.player_id == CurrentPlayer.id ? Result.Ok : Result.UnknownPlayer;
			if (reply.result == Result.Ok)
				reply.arena_rank_player.Add(other != null ? ArenaTarget(other) : PlayerTarget());
			return reply;
		}

		/// <summary>
		/// Every player, the player included, by data1 descending (1 wins with the fights in data2, 2 total power, 3
		/// level, 4 total hero stars); equal values share a rank.
		/// </summary>
		object On(m_rank_list_tos request)
		{
			List<t_rank_info> rows = others.ConvertAll(other => RankInfo(request.type, other.id, other.nick, other.wins, other.fights, other.power, other.level, other.stars));
			t_rank_info own = RankInfo(request.type, CurrentPlayer.id, CurrentPlayer.name, arena.wins, arena.fights, PlayerPower(), CurrentPlayer.level, heroes.Sum(hero => hero.star));
			rows.Add(own);
			rows.ForEach(info => info.rank = 1 + rows.Count(item => item.data1 > info.data1));
			m_rank_list_toc reply = new m_rank_list_toc { type = request.type, player_rank = own };
			reply.rank_list.AddRange(rows.OrderBy(info => info.rank).ThenBy(info => info.player_id));
			return reply;
		}

		static t_rank_info RankInfo(int type, int id, string nick, int wins, int fights, int power, int level, int stars)
		{
			int[] data = { wins, power, level, stars };
			return new t_rank_info { player_id = id, nick = nick, data1 = data[type - 1], data2 = type == (int)RankType.count_rank ? fights : 0 };
		}

		t_arena_state ArenaStateInfo()
		{
			t_arena_state state = new t_arena_state { rank = arena.rank, times = arena.times, last_challenge_time = arena.last_challenge_time };
			state.defend_hero_ids.AddRange(DefenceIds());
			List<OtherPlayer> ranked = others.OrderBy(other => other.rank).ToList();
			for (int i = 0; i < ArenaTargetCount; i++)
				state.arena_targets.Add(ArenaTarget(ranked[(arena.target_round * ArenaTargetCount + i) % ranked.Count]));
			return state;
		}

		t_arena_target ArenaTarget(OtherPlayer other)
		{
			t_arena_target target = new t_arena_target
			{
				player_id = other.id, nick = other.nick, avatar = other.avatar, level = other.level, rank = other.rank,
				succ_times = other.wins, force = other.power, guild_name = other.guild
			};
			target.heros.AddRange(LineUp(other.id).ConvertAll(HeroBase));
			return target;
		}

		t_arena_target PlayerTarget()
		{
			t_arena_target target = new t_arena_target
			{
				player_id = CurrentPlayer.id, nick = CurrentPlayer.name, avatar = CurrentPlayer.head, level = CurrentPlayer.level, rank = arena.rank,
				succ_times = arena.wins, force = PlayerPower(), guild_name = CurrentPlayer == player && guild != null ? guild.guild_name : ""
			};
			target.heros.AddRange(LineUp(CurrentPlayer.id).ConvertAll(HeroBase));
			return target;
		}

		int PlayerPower()
		{
			return Force(heroes);
		}

		List<int> DefenceIds()
		{
			t_hero_formation formation = formations.Find(item => item.type == (int)BattleType.ArenaDefend);
			return formation != null ? formation.heroid : new List<int>();
		}

		/// <summary>
		/// The stored heroes of a player's defence: the player's formation 3, another player's hero_tids.
		/// </summary>
		List<p_hero> LineUp(int playerId)
		{
			return RecordSide(playerId, DefenceIds());
		}

		List<p_hero> RecordSide(int playerId, List<int> heroIds)
		{
			OtherPlayer other = others.Find(item => item.id == playerId);
			if (other == null)
				return heroes.FindAll(hero => heroIds.Contains(hero.id));
			return OtherHeroes(other, other.heroes);
		}

		List<p_hero> OtherHeroes(OtherPlayer other, List<int> heroTids)
		{
			return heroTids.ConvertAll(tid =>
			{
				HeroConfig config = _HeroConfigs.HeroConfigList.Find(item => item.id == tid);
				return new p_hero { id = tid, hero_tid = tid, level = other.level, star = config.star, color = (int)config.color };
			});
		}

		static p_hero_base HeroBase(p_hero hero)
		{
			return new p_hero_base { hero_id = hero.id, hero_tid = hero.hero_tid, level = hero.level, star = hero.star, color = hero.color };
		}

		string NickOf(int playerId)
		{
			OtherPlayer other = others.Find(item => item.id == playerId);
			return other != null ? other.nick : CurrentPlayer.name;
		}
	}
}
