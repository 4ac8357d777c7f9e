// Stand-in for the game's server: a hero's quality advance and awakening, paid with the goods that the config tables name.
using System.Collections.Generic;
using LitJson;
using proto;

namespace GameServer
{
	public static partial class Result
	{
		public const int StarTooLow = 40;
		public const int QualityAtTop = 41;
		public const int NotReadyToAwaken = 42;
		public const int TasksNotDone = 43;
	}

	public partial class World
	{
		/// <summary>
		/// The hero_quality row of the hero's colour: its stars, level and goods are needed, and the
		/// colour becomes the row's next stage.
		/// </summary>
		object On(m_hero_upgrade_stage_tos request)
		{
			m_hero_upgrade_stage_toc reply = new m_hero_upgrade_stage_toc();
			p_hero hero = heroes.Find(state => state.id == request.hero_id);
			HeroQualiytConsume row = hero == null ? null : _HeroConfigs.HeroQualityConsumeConfig.Find(item => item.stage == hero.color);
			reply.result = hero == null ? Result.NotFound : row == null ? Result.QualityAtTop
				: hero.star < row.need_star ? Result.StarTooLow : hero.level < row.need_level ? Result.LevelTooLow
				: !Owns(row.goods_tid, row.goods_num) ? Result.NotEnoughGoods : Result.Ok;
			if (reply.result == Result.Ok)
				reply.hero_change.Add(Advance(hero, reply.goods_change, row.goods_tid, row.goods_num, row.next_stage));
			return reply;
		}

		/// <summary>
		/// awaken_condition is [level, star, colour, new colour]; the hero_awaken row of the hero's
		/// template names the goods and the daily tasks that must be done.
		/// </summary>
		object On(m_hero_revolution_tos request)
		{
			m_hero_revolution_toc reply = new m_hero_revolution_toc();
			p_hero hero = heroes.Find(state => state.id == request.hero_id);
			HeroAwakenConsume row = hero == null ? null : _HeroConfigs.HeroAwakenConsumeConfig.Find(item => item.hero_id == hero.hero_tid);
			int[] condition = JsonMapper.ToObject<int[]>(GameUtility.ReplaceJSONArray(mySingleton<MyConfigManager>.Instance.GetGameConfig("awaken_condition")));
			reply.result = row == null ? Result.NotFound
				: hero.level < condition[0] || hero.star < condition[1] || hero.color != condition[2] ? Result.NotReadyToAwaken
				: !System.Array.TrueForAll(JsonMapper.ToObject<int[]>(row.task_list), id => daily_tasks.Exists(task => task.activity_id == id && task.state != 0)) ? Result.TasksNotDone
				: !Owns(row.goods_tid, row.goods_num) ? Result.NotEnoughGoods : Result.Ok;
			if (reply.result == Result.Ok)
				reply.hero_change.Add(Advance(hero, reply.goods_change, row.goods_tid, row.goods_num, condition[3]));
			return reply;
		}

		/// <summary>
		/// Whether the bag holds each goods type's number; type 0 is an unused entry.
		/// </summary>
		bool Owns(int[] typeIds, int[] nums)
		{
			for (int i = 0; i < typeIds.Length; i++)
				if (typeIds[i] != 0 && CountOf(typeIds[i]) < nums[i])
					return false;
			return true;
		}

		/// <summary>
		/// Takes the goods, gives the hero its new colour and returns it rebuilt.
		/// </summary>
		p_hero Advance(p_hero hero, List<p_goods_list> changes, int[] typeIds, int[] nums, int color)
		{
			for (int i = 0; i < typeIds.Length; i++)
				if (typeIds[i] != 0)
					TakeGoods(changes, typeIds[i], nums[i]);
			hero.color = color;
			return BuildHero(hero);
		}
	}
}
