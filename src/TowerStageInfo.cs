using System;
using System.Collections.Generic;
using proto;

/// <summary>
/// A tower floor as its tip shows it: the floor config, its place in the tower and the team
/// that holds it.
/// </summary>
public class TowerStageInfo : ITipData
{
	public TowerStageConfig config;
	public int index;
	public TowerTeam team;
}

[Serializable]
public class TowerStageConfig
{
	public int id;
}

public class TowerTeam
{
	public int avatar;
	public string nick;
	public int level;
	public List<p_hero> hero_list = new List<p_hero>();
}

public class TowerEnemyHeroData : IGridDataHolder
{
	public p_hero data;
	public HeroConfig config;
	public p_hero_attr attr;
}
