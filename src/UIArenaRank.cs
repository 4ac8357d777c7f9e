/*
 * Each activation asks the arena controller for the rank list. SetRank fills the grid, and
 * ShowPlayerTip fills the single tip that the screen creates in _Awake. A row click requests that
 * player's details by player id.
 */
using System.Collections.Generic;
using UnityEngine;
using proto;

/// <summary>
/// Arena rank list; a click on a player asks for the player's details, which show in a tip.
/// </summary>
public class UIArenaRank : UIPopBase
{
	public GridLayout Ranks;
	public tk2dUIItem ButtonClose;
	public ArenaPlayerTips PrefabTipPlayer;

	ArenaPlayerTips _tip;

	protected override void _Awake()
	{
		base._Awake();
		// One tip instance is made from the prefab, parented to the screen at its origin, and kept
		// hidden until ShowPlayerTip.
		_tip = Instantiate(PrefabTipPlayer) as ArenaPlayerTips;
		_tip.transform.parent = transform;
		_tip.transform.localPosition = Vector3.zero;
		_tip.Hide();
		Ranks.OnItemClick += OnRankItemClick;
		ButtonClose.OnClick += Close;
	}

	protected override void _OnActived()
	{
		base._OnActived();
		mySingleton<MyNetManager>.Instance.arenaController.GetRanklist();
	}

	void OnRankItemClick(UIGridItem item)
	{
		// Rows are expected to be UIArenaTargetItem, whose Data was set by DoSetData from the
		// ArenaTargetData built in SetRank.
		mySingleton<MyNetManager>.Instance.arenaController.RankPlayer((item as UIArenaTargetItem).Data.data.player_id);
	}

	public void SetRank(List<t_arena_rank_player> players)
	{
		List<IGridDataHolder> ranks = new List<IGridDataHolder>();
		foreach (t_arena_rank_player player in players)
		{
			// Each rank player is copied into a t_arena_target with only id, nick, level, avatar
			// and rank, so the rows use the same target data and item types as the challenge list;
			// the other target fields keep their defaults.
			ranks.Add(new ArenaTargetData() { data = new t_arena_target() { player_id = player.player_id, nick = player.nick, level = player.level, avatar = player.avatar, rank = player.rank } });
		}
		Ranks.SetData(ranks);
	}

	public void ShowPlayerTip(t_arena_target target)
	{
		ArenaPlayerTipData data = new ArenaPlayerTipData()
		{
			id = target.player_id,
			nick = target.nick,
			avatar = target.avatar,
			level = target.level,
			rank = target.rank,
			succ_times = target.succ_times,
			score = target.force,
			guild_name = target.guild_name,
			heroes = new List<IGridDataHolder>()
		};
		foreach (p_hero_base hero in target.heros)
		{
			// Each hero's config is looked up by its template id, hero_tid.
			data.heroes.Add(new HeroBaseData() { color = (HeroColor)hero.color, id = hero.hero_id, tid = hero.hero_tid, level = hero.level, star = hero.star, config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero.hero_tid) });
		}
		_tip.Show();
		_tip.SetData(data);
	}
}
