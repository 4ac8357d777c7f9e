// Stand-in for the game's server: the player's state from world.json, the answer to each request, and what it pushes unasked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using LitJson;
using proto;

namespace GameServer
{
	/// <summary>
	/// Result codes of the replies; each has its text in Resources/Language/cn/server_notice.json.
	/// </summary>
	public static partial class Result
	{
		public const int Ok = 1;
		public const int NotEnoughGold = 2;
		public const int NotEnoughCoin = 3;
		public const int NotEnoughGoods = 4;
		public const int NoTimesLeft = 5;
		public const int CoolingDown = 6;
		public const int LevelTooLow = 7;
		public const int UnknownPlayer = 8;
		public const int BadFormation = 9;
		public const int NothingToClaim = 10;
		public const int AlreadyClaimed = 11;
		public const int NotFound = 12;
	}

	public partial class World
	{
		public p_player player;
		public List<p_hero> heroes = new List<p_hero>();
		public List<t_hero_formation> formations = new List<t_hero_formation>();
		public List<p_goods> goods = new List<p_goods>();
		public List<t_mail_one> mails = new List<t_mail_one>();

		public readonly List<Client> Clients = new List<Client>();
		// The client whose request is being handled.
		protected Client Current;
		readonly List<KeyValuePair<DateTime, Action>> _Timers = new List<KeyValuePair<DateTime, Action>>();

		HeroConfigCollection _HeroConfigs;
		GameConfigCollection _GameConfigs;

		public static World Load(string path)
		{
			World world = JsonMapper.ToObject<World>(File.ReadAllText(path));
			world._HeroConfigs = mySingleton<MyConfigManager>.Instance.GetCollection<HeroConfigCollection>("heroes");
			world._GameConfigs = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
			return world;
		}

		/// <summary>
		/// The replies to a request from its handler, an On method taking the request's type: one
		/// message, several in an object[], or none (null) when the request has no handler.
		/// </summary>
		public List<object> Handle(object request, Client client)
		{
			MethodInfo handler = GetType().GetMethod("On", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { request.GetType() }, null);
			if (handler == null)
				return null;
			Current = client;
			object reply;
			try
			{
				reply = handler.Invoke(this, new[] { request });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			return reply is object[] ? new List<object>((object[])reply) : reply == null ? new List<object>() : new List<object> { reply };
		}

		/// <summary>
		/// Sends a message unasked to every connected client that to accepts (all when null).
		/// </summary>
		public void Push(object message, Predicate<Client> to = null)
		{
			foreach (Client client in Clients)
			{
				if (to == null || to(client))
				{
					Console.WriteLine("push " + message.GetType().Name);
					client.Send(message);
				}
			}
		}

		/// <summary>
		/// Runs action once the seconds have passed, as a time kept in the world comes due.
		/// </summary>
		public void After(double seconds, Action action)
		{
			_Timers.Add(new KeyValuePair<DateTime, Action>(DateTime.UtcNow.AddSeconds(seconds), action));
		}

		public void Tick()
		{
			List<KeyValuePair<DateTime, Action>> due = _Timers.FindAll(timer => timer.Key <= DateTime.UtcNow);
			_Timers.RemoveAll(due.Contains);
			due.ForEach(timer => timer.Value());
		}

		object On(m_login_tos request)
		{
			PushDestinyAward();
			return Login(request);
		}

		object On(m_hero_get_hero_list_tos request)
		{
			m_hero_get_hero_list_toc reply = new m_hero_get_hero_list_toc();
			heroes.ForEach(hero => reply.hero_list.Add(BuildHero(hero)));
			return reply;
		}

		object On(m_hero_get_formation_tos request)
		{
			m_hero_get_formation_toc reply = new m_hero_get_formation_toc();
			reply.formation.AddRange(formations);
			return reply;
		}

		object On(m_goods_list_tos request)
		{
			m_goods_list_toc reply = new m_goods_list_toc();
			reply.goods_list.AddRange(goods.FindAll(item => item.num > 0));
			return reply;
		}

		object On(m_mail_list_tos request)
		{
			m_mail_list_toc reply = new m_mail_list_toc();
			reply.mail_list.AddRange(mails);
			return reply;
		}

		/// <summary>
		/// Adds num of a goods type to the bag: onto its stack while it has room, else as a new
		/// stack. Returns the stack that changed.
		/// </summary>
		public p_goods AddGoods(int typeId, int num)
		{
			GoodsConfig config = ConfigOf(typeId);
			p_goods stack = goods.Find(item => item.type_id == typeId && item.hero_id == 0 && item.num + num <= config.max_overlap);
			if (stack == null)
			{
				stack = new p_goods { id = goods.Count == 0 ? 1 : goods.Max(item => item.id) + 1, type_id = typeId };
				goods.Add(stack);
			}
			stack.num += num;
			return stack;
		}

		/// <summary>
		/// Adds each listed goods type's number to the bag; type 0 is an unused entry.
		/// </summary>
		public void AddGoods(int[] typeIds, int[] nums)
		{
			for (int i = 0; i < typeIds.Length; i++)
				if (typeIds[i] > 0)
					AddGoods(typeIds[i], nums[i]);
		}

		m_login_toc Login(m_login_tos request)
		{
			m_login_toc reply = new m_login_toc();
			// An account with a signed ticket plays its own player in accounts, else the one player of
			// this world, who has the guild; others get result 0.
			if (!string.IsNullOrEmpty(request.accid) && !string.IsNullOrEmpty(request.safecode))
			{
				reply.result = 1;
				reply.player = Current.Player = accounts.ContainsKey(request.accid) ? accounts[request.accid] : player;
				reply.server_time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				if (reply.player == player && guild != null)
				{
					reply.guild_id = guild.guild_id;
					reply.guild_name = guild.guild_name;
				}
				ScheduleMessages();
				ShopsLogin(reply);
			}
			return reply;
		}

		/// <summary>
		/// The stored state of a hero (id, template, level, exp, star, quality) with what its config
		/// tables derive from it.
		/// </summary>
		p_hero BuildHero(p_hero state)
		{
			HeroConfig config = _HeroConfigs.HeroConfigList.Find(item => item.id == state.hero_tid);
			HeroGrowthConfig growth = Growth((HeroColor)state.color, state.level);
			HeroGrowthConfig expGrowth = Growth(config.color, state.level);
			p_hero hero = new p_hero
			{
				id = state.id, hero_tid = state.hero_tid, level = state.level, exp = state.exp, star = state.star, color = state.color,
				name = config.name, avatar = config.icon, exp_max = expGrowth != null ? expGrowth.exp : 0,
				hp = config.hp + (growth != null ? growth.hp : 0), phy_att = config.phy_att + (growth != null ? growth.att : 0),
				mag_att = config.mag_att + (growth != null ? growth.att : 0), phy_def = config.phy_def, mag_def = config.mag_def,
				phy_break = config.phy_break, mag_break = config.mag_break, crit = config.crit, crit_avoid = config.crit_avoid,
				dodge = config.dodge, hit = config.hit, hp_recover = config.hp_recover, energy_recover = config.energy_recover,
				att_speed = config.att_speed, speed = config.speed, row = config.row, seq = config.seq,
			};
			hero.battle_force = hero.hp / 10 + hero.phy_att + hero.mag_att + hero.phy_def + hero.mag_def;
			// Skill 0 is the plain attack; the others open at the hero level of their slot.
			for (int i = 0; i < config.skills.Length; i++)
			{
				SkillUnlockConfig unlock = _GameConfigs.SkillUnlockConfigList.Find(item => item.slot == i);
				hero.skills.Add(new p_hero_skill { skill_id = unlock == null || unlock.hero_lv <= state.level ? config.skills[i] : 0 });
			}
			// One entry per equipment slot (the client reads six): index i is the slot of subtype
			// 10 + i; id 0 is an empty slot.
			while (hero.equips.Count < 6)
				hero.equips.Add(new p_hero_equip());
			goods.ForEach(item => { if (item.hero_id == state.id) hero.equips[ConfigOf(item.type_id).subtype - 10].id = item.id; });
			return hero;
		}

		HeroGrowthConfig Growth(HeroColor color, int level)
		{
			return _HeroConfigs.HeroGrowthConfigList.Find(item => item.color == color && item.lv == level);
		}
	}
}
