/*
 * Loads the hero-related tables when constructed: hero and monster definitions, which come in
 * wrappers with heros and mons lists, and growth, star, quality, awaken and occupation rules, each
 * read from a rules list.
 */
using System.Collections.Generic;

public class HeroConfigCollection
{
	public List<HeroConfig> HeroConfigList;
	public List<MonsterConfig> MonsterConfigList;
	/// <summary>
	/// Uses the same monster wrapper type as MonsterConfigList but reads the separate
	/// first_monsters table.
	/// </summary>
	public List<MonsterConfig> FirstMonsterList;
	public List<HeroGrowthConfig> HeroGrowthConfigList;
	public List<HeroStarUpgradeConfig> HeroStarUpgradeConfigList;
	public List<HeroQualiytConsume> HeroQualityConsumeConfig;
	public List<HeroAwakenConsume> HeroAwakenConsumeConfig;
	public List<HeroOccupationConsume> HeroOccupationConsumeConfig;

	public HeroConfigCollection()
	{
		HeroConfigList = MyConfigManager.Load<HeroConfigList>("heroes").heros;
		MonsterConfigList = MyConfigManager.Load<MonsterConfigList>("monsters").mons;
		FirstMonsterList = MyConfigManager.Load<MonsterConfigList>("first_monsters").mons;
		HeroGrowthConfigList = MyConfigManager.Load<HeroGrowthList>("hero_growth").rules;
		HeroStarUpgradeConfigList = MyConfigManager.Load<HeroStarUpgradeList>("hero_star").rules;
		HeroQualityConsumeConfig = MyConfigManager.Load<HeroQualityList>("hero_quality").rules;
		HeroAwakenConsumeConfig = MyConfigManager.Load<HeroAwakenList>("hero_awaken").rules;
		HeroOccupationConsumeConfig = MyConfigManager.Load<HeroOccupationList>("hero_occupation").rules;
	}
}
