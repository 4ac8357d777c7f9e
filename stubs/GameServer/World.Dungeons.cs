// Stand-in for the game's server: the player's dungeon records, entering a dungeon, and entering a tower stage.
using System;
using System.Collections.Generic;
using proto;

namespace GameServer
{
	public partial class World
	{
		public List<p_dungeon_state> dungeons = new List<p_dungeon_state>();
		// The tower stage the player may fight, and the one whose battle was entered last.
		public int tower_stage;
		public int tower_entered;

		object On(m_dungeon_state_tos request)
		{
			m_dungeon_state_toc reply = new m_dungeon_state_toc();
			dungeons.ForEach(record => reply.dungeons.Add(Today(record)));
			return reply;
		}

		object On(m_dungeon_enter_tos request)
		{
			m_dungeon_enter_toc reply = new m_dungeon_enter_toc { result = EnterDungeon(request) };
			if (reply.result == Result.Ok)
				reply.record = Today(dungeons.Find(item => item.dungeon_id == request.dungeon_id));
			return reply;
		}

		object On(m_tower_enter_tos request)
		{
			if (request.stage_id == tower_stage && OwnsHeroes(request.hero_ids))
				tower_entered = request.stage_id;
			return null;
		}

		/// <summary>
		/// Checks the row's level, the attempts left today, the cooldown after the last finish and the
		/// line-up, then records one more attempt finished now.
		/// </summary>
		int EnterDungeon(m_dungeon_enter_tos request)
		{
			DungeonInfo row = _GameConfigs.DungeonConfigList.Find(item => item.id == request.dungeon_id);
			p_dungeon_state record = dungeons.Find(item => item.dungeon_id == request.dungeon_id);
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (row == null)
				return Result.NotFound;
			if (CurrentPlayer.level < row.lv)
				return Result.LevelTooLow;
			if (record != null && Today(record).times >= row.times)
				return Result.NoTimesLeft;
			if (record != null && now < record.last_finish_time + row.cd)
				return Result.CoolingDown;
			if (!OwnsHeroes(request.hero_ids))
				return Result.BadFormation;
			if (record == null)
				dungeons.Add(record = new p_dungeon_state { dungeon_id = row.id });
			record.times = Today(record).times + 1;
			record.last_finish_time = now;
			return Result.Ok;
		}

		/// <summary>
		/// The record as it counts today: attempts of an earlier day are not counted.
		/// </summary>
		static p_dungeon_state Today(p_dungeon_state record)
		{
			bool today = DateTimeOffset.FromUnixTimeSeconds(record.last_finish_time).LocalDateTime.Date == DateTime.Now.Date;
			return new p_dungeon_state { dungeon_id = record.dungeon_id, times = today ? record.times : 0, last_finish_time = record.last_finish_time };
		}

		// At least one hero, each owned; 0 is an empty slot.
		bool OwnsHeroes(List<int> ids)
		{
			List<int> picked = ids.FindAll(id => id != 0);
			return picked.Count > 0 && picked.TrueForAll(id => heroes.Exists(hero => hero.id == id));
		}
	}
}
