/*
 * Shows the peak arena ranking: it asks the controller for the list on activation. When SetRank is
 * called, it splits the entries between fixed top items, a top-ten grid and a grid for the rest.
 * Clicking any entry requests that player's details, and ShowPlayerTip fills one shared tip with
 * the player's stats and formations. Update keeps the second grid placed just under the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPeakArenaRank : UIPopBase
{
	public UIPeakArenaRankItem[] StaticRanks;
	
	public GameObject RankContainer;
    public GridLayout Top10Ranks;
	public GridLayout LeftRanks;
	
	public tk2dUIItem ButtonClose;
	
	readonly List<IGridDataHolder> _listTop10 = new List<IGridDataHolder>();
	readonly List<IGridDataHolder> _listOthers = new List<IGridDataHolder>();
	
	public PeakArenaPlayerTips PrefabTipPlayer;
	PeakArenaPlayerTips _tip;
	protected override void _Awake ()
	{
		// One tip instance is created per panel and reused for every player shown.
		_tip = GameObject.Instantiate(PrefabTipPlayer) as PeakArenaPlayerTips;
		_tip.transform.parent = this.transform;
		_tip.transform.localPosition = Vector3.zero;
		_tip.Hide();
		// Every entry, fixed or in either grid, goes to the same handler.
		foreach(UIPeakArenaRankItem item in StaticRanks)
		{
			item.OnClick = OnRankItemClick;
		}
		Top10Ranks.OnItemClick += OnRankItemClick;
		LeftRanks.OnItemClick += OnRankItemClick;
	}
	
	void OnRankItemClick (UIGridItem obj)
	{
		UIPeakArenaRankItem item = obj as UIPeakArenaRankItem;
		mySingleton<MyNetManager>.Instance.peakArenaController.GetPlayerInfo( item.RankData.data.player_id );
	}
	
	protected override void _OnActived ()
	{
		base._OnActived ();
        // Hidden until SetRank arrives with data.
        RankContainer.SetActive(false);
        Top10Ranks.ScrollableArea.Value = 0;
		
		mySingleton<MyNetManager>.Instance.peakArenaController.GetRanklist();
		// Removing before adding keeps a single Close subscription across repeated activations.
		ButtonClose.OnClick -= Close;
		ButtonClose.OnClick += Close;
	}
	public override void Dispose ()
	{
		base.Dispose ();
		_listTop10.Clear();
		_listOthers.Clear();
		LeftRanks.Clear();
		Top10Ranks.Clear();
        RankContainer.SetActive(false);
	}
	public void SetRank(List<proto.t_peak_arena_rank_player> list)
	{
        RankContainer.SetActive(true);
		_listTop10.Clear();
		_listOthers.Clear();
		// Entries are split by position: with three fixed items and 25 entries, indices 0 to 2 go
		// to the fixed items, 3 to 9 to the top-ten grid, and 10 to 24 to the other grid. Indices
		// below ten are read unconditionally, so the list must hold at least ten entries.
		int count = StaticRanks.Length;
		int i = 0;
		for(; i < count; i++)
		{
			StaticRanks[i].SetData(new PeakArenaRankData{ data = list[i] });
		}
		
		for(; i < 10; i++)
		{
			_listTop10.Add(new PeakArenaRankData{ data = list[i] });
		}
		for(int j = list.Count; i < j; i++)
		{
			_listOthers.Add(new PeakArenaRankData{ data = list[i] });
		}
		Top10Ranks.SetData(_listTop10, null);
		LeftRanks.SetData(_listOthers, null);
	}

    void Update()
    {
        // When the top grid reports a change, the lower grid is put 30 units under it: a top at y
        // 0 with height 400 gives an offset of -430.
        if(Top10Ranks.ManualUpdate())
        {
            Vector2 area = Top10Ranks.AreaSize;
			Vector3 pos = Top10Ranks.transform.localPosition;
			LeftRanks.Offset.y = pos.y - Top10Ranks.AreaSize.y - 30;
			LeftRanks.ManualUpdate();
        }
    }

	
	public void ShowPlayerTip(proto.t_peak_arena_target target)
	{
		PeakArenaPlayerTipData data = new PeakArenaPlayerTipData
		{
			id = target.player_id,
			nick = target.nick,
			avatar = target.avatar,
			level = target.level,
			rank = target.rank,
			succ_times = target.succ_times,
			score = target.force,				
			guild_name = target.guild_name,
			heroes1 = new List< IGridDataHolder >(),
			heroes2 = new List< IGridDataHolder >(),
			heroes3 = new List< IGridDataHolder >()
		};
		int i = 0;
		List< IGridDataHolder > heroes = new List< IGridDataHolder >();
		// Formations fill heroes1, heroes2 and heroes3 in order; any formation past the third
		// keeps adding to heroes3.
		foreach(proto.t_peak_arena_formation_base formation in target.formation_list)
		{
			switch(i)
			{
			case 0:
				heroes = data.heroes1;
				break;
			case 1:
				heroes = data.heroes2;
				break;
			case 2:
				heroes = data.heroes3;
				break;
			}
			foreach(proto.p_hero_base hero in formation.hero_base_list)
			{
				heroes.Add(
					new HeroBaseData
					{
						color = (HeroColor)hero.color,
						id = hero.hero_id,
						tid = hero.hero_tid,
						level = hero.level,
						star = hero.star,
						config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero.hero_tid)
					}
				);
			}
			i++;
		}
		
		// Only the list filled last is sorted: by config seq when both heroes have a config, by id
		// otherwise.
		heroes.Sort(
						(x, y)=>
						{
						
		                    HeroBaseData xinfo = x as HeroBaseData;
		                    HeroBaseData yinfo = y as HeroBaseData;
							if(xinfo.config != null && yinfo.config != null)
								return xinfo.config.seq - yinfo.config.seq;
							return xinfo.id - yinfo.id;
						}
			        );
		
		_tip.Show();
		_tip.SetData(data);
	}
}




public class PeakArenaRankData : IGridDataHolder
{
	public proto.t_peak_arena_rank_player data;
}
