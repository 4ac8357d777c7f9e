/*
 * Serializable data classes that each hold one row of hero or monster configuration: star upgrade
 * costs, stage promotion costs, awakening costs, career coefficients, per-level growth values, and
 * base stats for monsters and heroes. The classes have no behaviour of their own. MyHeroManager
 * indexes them into dictionaries: star rows by star, stage rows by stage, awakening rows by
 * hero_id, career rows by career, growth rows by color and lv, and hero and monster rows by id.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroStarUpgradeConfig
{
	/// <summary>
	/// InitHeroStarConfig uses this as the dictionary key, so a later row with the same star
	/// replaces an earlier one.
	/// </summary>
	public int star; 
	public MoneyType type;
	public int value;
}

[Serializable]
public class HeroQualiytConsume
{
	/// <summary>
	/// This is the key in HeroQualityMap, and GetHerQualityInfo returns null for a stage that has
	/// no row.
	/// </summary>
	public int stage;
	public int next_stage;
	public int need_star;
	public int need_level;
	public int[] goods_tid;
	public int[] goods_num;
}

[Serializable]
public class HeroAwakenConsume
{
	/// <summary>
	/// This is the key in HeroAwakenMap, which holds one row per hero; a duplicate hero_id keeps
	/// the last row.
	/// </summary>
	public int hero_id;
	public string task_list;
	public int[] goods_tid;
	public int[] goods_num;
}

[Serializable]
public class HeroOccupationConsume
{
	/// <summary>
	/// This is the key in HeroOccupationMap, which GetHeroOccupationInfo looks up.
	/// </summary>
	public int career;
	public double hp_coeff;
	public double att_coeff;
}

[Serializable]
public class HeroGrowthConfig
{
	/// <summary>
	/// This is the index into a 131-slot array for each color, so it must be 0 to 130; a larger
	/// value throws IndexOutOfRangeException during InitHeroGrowthConfig.
	/// </summary>
	public int lv;
	public int exp;
	public HeroColor color;
	public int hp;
	public int att;
	public double factor;
}

[Serializable]
public class MonsterConfig : IGridDataHolder
{
	/// <summary>
	/// This is the key in MonsterConfigMap or FirstMonsters, depending on which list the row came
	/// from.
	/// </summary>
	public int id; 
	public string name;
	public int icon;
	public int lv;
	public int exp;
	public int seq;
	public HeroColor color;
	public int row;
	public int hp;
	public int phy_att;
	public int mag_att;
	public int phy_def;
	public int mag_def;
	public int phy_break;
	public int mag_break;
	public int crit;
	public int crit_avoid;
	public int dodge;
	public int hit;
	public int hp_recover;
	public int energy_recover;
	public int att_speed;
	public int speed;		
	public int boss_type;
	public int drop_id;
	public int[] skills;
	public int att_type;
	public int star;
	public int star_goods;
	public int skill_first;
	public string effect_id;
	/// <summary>
	/// GetMonsterToHeroFightInfo splits this on commas into fightInfo.sounds, so it must not be
	/// null.
	/// </summary>
	public string sound_effect;
	public int energy_init;
	public string desc;

	public int talk;
	public int hurt_type;
}

[Serializable]
public class HeroConfig
{
	/// <summary>
	/// GetHeroList keys the placeholder entry for an unowned hero by the negated id.
	/// </summary>
	public int id;
	public string name;
	public int icon;
	public int career;
	public HeroCareer cicon;
	public int seq;
	public HeroColor color;
	public int row;
	public int hp;
	public int phy_att;
	public int mag_att;
	public int phy_def;
	public int mag_def;
	public int phy_break;
	public int mag_break;
	public int crit;
	public int crit_avoid;
	public int dodge;
	public int hit;
	public int hp_recover;
	public int energy_recover;
	public int att_speed;
	public int speed;		
	public int[] skills;
	public int att_type;
	public int star;
	public int star_goods;
	/// <summary>
	/// DetectHeroUpgrade only reports a possible star-up while the hero's star is below this
	/// array's length.
	/// </summary>
	public int[] materials;
	public string desc;
	public string desc2;
	public int skill_first;
	public string effect_id;
	public string sound_effect;
	public int is_hide;
	public string desc3;
	public int ravity;
}
