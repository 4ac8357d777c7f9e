// Stand-in for the game's server: the backpack's requests (sell, use, compose, open a box) and equipment put on a hero.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	public static partial class Result
	{
		public const int GoodsWorn = 30;
		public const int CannotUse = 31;
	}

	public partial class World
	{
		object On(m_goods_sell_tos request)
		{
			m_goods_sell_toc reply = new m_goods_sell_toc();
			p_goods stack = goods.Find(item => item.id == request.goods_id);
			reply.result = stack == null ? Result.NotFound : stack.hero_id > 0 ? Result.GoodsWorn
				: request.num < 1 || request.num > stack.num ? Result.NotEnoughGoods : Result.Ok;
			if (reply.result == Result.Ok)
			{
				CurrentPlayer.coin += ConfigOf(stack.type_id).price * request.num;
				Changed(reply.goods_change, Take(stack, request.num));
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// The batch is checked whole before any of it is used; an exp item (subtype 11) gives its
		/// hero num x other_data exp, another consumable (subtype 10) is only used up.
		/// </summary>
		object On(m_goods_use_tos request)
		{
			m_goods_use_toc reply = new m_goods_use_toc { result = Result.Ok };
			foreach (t_goods_use_one use in request.goods_list)
			{
				p_goods stack = goods.Find(item => item.id == use.goods_id && item.hero_id == 0);
				GoodsConfig config = stack == null ? null : ConfigOf(stack.type_id);
				if (stack == null)
					reply.result = Result.NotFound;
				else if (config.type != GoodsType.Consumable || (config.subtype != (int)GoodsSubType.Consumable_HpAndEnergy && config.subtype != (int)GoodsSubType.Consumable_Exp))
					reply.result = Result.CannotUse;
				else if (config.subtype == (int)GoodsSubType.Consumable_Exp && !heroes.Exists(hero => hero.id == use.hero_id))
					reply.result = Result.NotFound;
				else if (use.num < 1 || request.goods_list.FindAll(other => other.goods_id == use.goods_id).Sum(other => other.num) > stack.num)
					reply.result = Result.NotEnoughGoods;
				if (reply.result != Result.Ok)
					return reply;
			}
			foreach (t_goods_use_one use in request.goods_list)
			{
				p_goods stack = goods.Find(item => item.id == use.goods_id);
				GoodsConfig config = ConfigOf(stack.type_id);
				Changed(reply.goods_change, Take(stack, use.num));
				if (config.subtype == (int)GoodsSubType.Consumable_Exp)
				{
					p_hero hero = heroes.Find(item => item.id == use.hero_id);
					AddHeroExp(hero, use.num * config.other_data);
					reply.hero_change.RemoveAll(item => item.id == hero.id);
					reply.hero_change.Add(BuildHero(hero));
				}
			}
			return reply;
		}

		object On(m_goods_compose_tos request)
		{
			m_goods_compose_toc reply = new m_goods_compose_toc();
			ComposeConfig compose = _GameConfigs.ComposeConfigList.Find(item => item.id == request.compose_id);
			reply.result = compose == null ? Result.NotFound
				: request.num < 1 || CountOf(compose.material_tid) < compose.material_num * request.num ? Result.NotEnoughGoods
				: CurrentPlayer.coin < compose.coin * request.num ? Result.NotEnoughCoin : Result.Ok;
			if (reply.result == Result.Ok)
			{
				TakeGoods(reply.goods_change, compose.material_tid, compose.material_num * request.num);
				CurrentPlayer.coin -= compose.coin * request.num;
				for (int i = 0; i < request.num; i++)
					Changed(reply.goods_change, AddGoods(compose.goods_tid, 1));
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// A box gives the goods and coin of the gift row with its type id. A locked box (subtype
		/// 11) is opened with its key, whose type id is 1000 below the box's: the key is sent, and
		/// both are used.
		/// </summary>
		object On(m_goods_open_box_tos request)
		{
			m_goods_open_box_toc reply = new m_goods_open_box_toc();
			p_goods stack = goods.Find(item => item.id == request.goods_id && item.hero_id == 0);
			GoodsConfig config = stack == null ? null : ConfigOf(stack.type_id);
			GoodsConfig box = config == null ? null : config.type == GoodsType.Box ? config : ConfigOf(config.id + 1000);
			GiftConfig gift = box == null ? null : _GameConfigs.GiftConfigList.Find(item => item.id == box.id);
			bool keyed = box != config;
			reply.result = stack == null ? Result.NotFound
				: box == null || box.type != GoodsType.Box || gift == null || keyed != (box.subtype == 11) ? Result.CannotUse
				: CountOf(box.id) == 0 ? Result.NotEnoughGoods : Result.Ok;
			if (reply.result == Result.Ok)
			{
				if (keyed)
					Changed(reply.goods_change, Take(stack, 1));
				TakeGoods(reply.goods_change, box.id, 1);
				for (int i = 0; i < gift.goods_id.Length; i++)
					Changed(reply.goods_change, AddGoods(gift.goods_id[i], gift.goods_num[i]));
				CurrentPlayer.coin += gift.coin;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// The equipment's subtype is its slot: what the hero wore there goes back to the bag, and
		/// a hero who wore the item before loses it.
		/// </summary>
		object On(m_hero_equip_on_tos request)
		{
			m_hero_equip_on_toc reply = new m_hero_equip_on_toc();
			p_goods item = goods.Find(stack => stack.id == request.goods_id);
			p_hero hero = heroes.Find(state => state.id == request.hero_id);
			GoodsConfig config = item == null ? null : ConfigOf(item.type_id);
			reply.result = item == null || hero == null ? Result.NotFound : config.type != GoodsType.Equip ? Result.CannotUse
				: hero.level < config.lv ? Result.LevelTooLow : Result.Ok;
			if (reply.result == Result.Ok)
			{
				p_goods worn = goods.Find(stack => stack.hero_id == hero.id && stack != item && ConfigOf(stack.type_id).subtype == config.subtype);
				if (worn != null)
					worn.hero_id = 0;
				p_hero former = heroes.Find(state => state.id == item.hero_id && state != hero);
				item.hero_id = hero.id;
				reply.hero_change.Add(BuildHero(hero));
				if (former != null)
					reply.hero_change.Add(BuildHero(former));
			}
			return reply;
		}

		/// <summary>
		/// Adds exp to a stored hero, levelling it through hero_growth up to the player's max hero
		/// level and the table's last level, where the exp stops at a full bar.
		/// </summary>
		public void AddHeroExp(p_hero state, int exp)
		{
			HeroColor color = _HeroConfigs.HeroConfigList.Find(item => item.id == state.hero_tid).color;
			HeroGrowthConfig growth = Growth(color, state.level);
			state.exp += exp;
			while (growth != null && state.exp >= growth.exp && state.level < CurrentPlayer.hero_level && Growth(color, state.level + 1) != null)
			{
				state.exp -= growth.exp;
				state.level++;
				growth = Growth(color, state.level);
			}
			if (growth != null)
				state.exp = Math.Min(state.exp, growth.exp);
		}

		GoodsConfig ConfigOf(int typeId)
		{
			return _GameConfigs.GoodsConfigList.Find(item => item.id == typeId);
		}

		/// <summary>
		/// The number of a goods type in the bag, worn items left out.
		/// </summary>
		public int CountOf(int typeId)
		{
			return goods.FindAll(item => item.type_id == typeId && item.hero_id == 0).Sum(item => item.num);
		}

		/// <summary>
		/// Takes num of a goods type from the bag's stacks and notes each changed stack.
		/// </summary>
		public void TakeGoods(List<p_goods_list> changes, int typeId, int num)
		{
			foreach (p_goods stack in goods.FindAll(item => item.type_id == typeId && item.hero_id == 0))
			{
				if (num == 0)
					break;
				int taken = Math.Min(num, stack.num);
				Changed(changes, Take(stack, taken));
				num -= taken;
			}
		}

		/// <summary>
		/// Lowers a stack; at 0 it leaves the bag.
		/// </summary>
		p_goods Take(p_goods stack, int num)
		{
			stack.num -= num;
			if (stack.num == 0)
				goods.Remove(stack);
			return stack;
		}

		/// <summary>
		/// Notes a stack's new number in a reply's changes, once a stack.
		/// </summary>
		static void Changed(List<p_goods_list> changes, p_goods stack)
		{
			changes.RemoveAll(change => change.goods_id == stack.id);
			changes.Add(new p_goods_list { goods_id = stack.id, num = stack.num });
		}
	}
}
