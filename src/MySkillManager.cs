/*
 * Indexes the game config's skill level entries by id and its skill unlock entries by slot, once
 * at construction. A later entry with a duplicate key overwrites an earlier one.
 */
using System.Collections.Generic;

public class MySkillManager : mySingleton<MySkillManager>
{
	readonly Dictionary<int, SkillLvConfigInfo> _skills = new Dictionary<int, SkillLvConfigInfo>();
	readonly Dictionary<int, SkillUnlockConfig> _unlocks = new Dictionary<int, SkillUnlockConfig>();

	public MySkillManager()
	{
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		foreach (var config in collection.SkillLvConfigList)
			_skills[config.id] = config;
		foreach (var config in collection.SkillUnlockConfigList)
			_unlocks[config.slot] = config;
	}

	public SkillLvConfigInfo GetSkillConfig(int id)
	{
		SkillLvConfigInfo config;
		// An unknown id leaves the type's default value.
		_skills.TryGetValue(id, out config);
		return config;
	}

	/// <summary>
	/// The role level and hero level at which a skill slot opens.
	/// </summary>
	public void GetSkillUnlockConfig(int slot, out int openLevel, out int openHero)
	{
		SkillUnlockConfig config;
		_unlocks.TryGetValue(slot, out config);
		// An unknown slot gives 0 for both levels.
		openLevel = config != null ? config.lv : 0;
		openHero = config != null ? config.hero_lv : 0;
	}
}
