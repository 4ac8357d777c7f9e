// Stand-in for the game's server: the player's name, avatar and level.
using System;
using System.Collections.Generic;
using LitJson;
using proto;

namespace GameServer
{
	public static partial class Result
	{
		public const int NameEmpty = 20;
		public const int NameTaken = 21;
		public const int AvatarLocked = 22;
	}

	/// <summary>
	/// A row of the player level table: the exp that fills the level, the heroes' highest level
	/// and the player's max energy.
	/// </summary>
	public class PlayerLevelConfig
	{
		public int lv;
		public int exp_max;
		public int hero_level;
		public int energy_max;
	}

	public partial class Client
	{
		// The player that this connection logged in as.
		public p_player Player;
	}

	public partial class World
	{
		// Accounts that play a player of their own instead of the world's player.
		public Dictionary<string, p_player> accounts = new Dictionary<string, p_player>();
		public GuildInfo guild;

		// The player of the connection whose request is being handled.
		p_player CurrentPlayer
		{
			get { return Current.Player ?? player; }
		}

		static readonly List<PlayerLevelConfig> _PlayerLevels = GameConfigCollection.Rules<PlayerLevelConfig>("player_level");

		/// <summary>
		/// Adds exp to the connection's player. While the exp fills the level and the table has a next
		/// one, the player rises a level, takes that row's max exp, max hero level and max energy,
		/// and gets the new max energy added to the energy.
		/// </summary>
		public void AddExp(int exp)
		{
			p_player current = CurrentPlayer;
			current.exp += exp;
			PlayerLevelConfig next;
			while (current.exp >= current.exp_max && (next = _PlayerLevels.Find(row => row.lv == current.level + 1)) != null)
			{
				current.exp -= current.exp_max;
				current.level = next.lv;
				current.exp_max = next.exp_max;
				current.hero_level = next.hero_level;
				current.energy_max = next.energy_max;
				current.energy += next.energy_max;
			}
		}

		object On(m_player_change_name_tos request)
		{
			m_player_change_name_toc reply = new m_player_change_name_toc();
			string name = (request.name ?? string.Empty).Trim();
			List<p_player> players = new List<p_player>(accounts.Values) { player };
			if (name.Length == 0)
			{
				reply.result = Result.NameEmpty;
			}
			else if (players.Exists(other => other != CurrentPlayer && other.name == name))
			{
				reply.result = Result.NameTaken;
			}
			else
			{
				CurrentPlayer.name = name;
				reply.result = Result.Ok;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}

		/// <summary>
		/// An avatar is one of the configured basic avatars or the icon of a hero with a star.
		/// </summary>
		object On(m_player_change_avatar_tos request)
		{
			m_player_change_avatar_toc reply = new m_player_change_avatar_toc();
			int[] basic = JsonMapper.ToObject<int[]>(GameUtility.ReplaceJSONArray(mySingleton<MyConfigManager>.Instance.GetGameConfig("role_create_avatar_list")));
			bool owned = heroes.Exists(hero => hero.star >= 1 && _HeroConfigs.HeroConfigList.Find(config => config.id == hero.hero_tid).icon == request.avatar);
			if (Array.IndexOf(basic, request.avatar) < 0 && !owned)
			{
				reply.result = Result.AvatarLocked;
			}
			else
			{
				CurrentPlayer.head = request.avatar;
				reply.result = Result.Ok;
				reply.player_change.Add(CurrentPlayer);
			}
			return reply;
		}
	}
}
