/*
 * Loads the game's rule tables from JSON when constructed. Most tables share the shape of an
 * object with a rules list and are read through Rules; arena rules, midas, midas coin, peak arena
 * awards and shops go through their own wrapper types. After loading, each skill level row is
 * linked to its skill, and midas coin rows are turned into an array indexed by role level.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game rule tables: arena, midas, shops, goods, charge, activities, dungeons, skills,
/// features, notices and tutorials.
/// </summary>
public class GameConfigCollection
{
	/// <summary>
	/// A single object rather than a list, as arena_rules holds one rules record.
	/// </summary>
	public ArenaRulesConfig ArenaRulesList;
	/// <summary>
	/// Filled by InitMidasCoin from the midas_coin rows rather than loaded directly.
	/// </summary>
	public int[] MidasCoinConfigList;
	public List<MidasConfig> MidasConfigList;
	public List<PeakArenaAwardConfig> PeakArenaAwardList;
	public List<ShopConfig> ShopConfigList;
	public List<GoodsConfig> GoodsConfigList;
	public List<ComposeConfig> ComposeConfigList;
	public List<VipConfig> VipConfigList;
	public List<GiftConfig> GiftConfigList;
	public List<ChargeShopData> ChargeShopList;
	public List<DayLoginActivityConfig> DayLoginConfigList;
	public List<DestinyAwardConfig> DestinyAwardConfigList;
	public List<GrowthFundAwardConfig> GrowthFundAwardList;
	public List<TodolistConfig> TodolistConfigList;
	public List<TodoAwardListConfig> TodoAwardConfigList;
	public List<DungeonInfo> DungeonConfigList;
	public List<BattleStage> BattleStageList;
	public List<SkillConfig> SkillConfigList;
	public List<SkillLvConfigInfo> SkillLvConfigList;
	public List<SkillUnlockConfig> SkillUnlockConfigList;
	public List<FeatureConfig> FeatureConfigList;
	public List<SystemNoticeConfig> SystemNoticeConfigList;
	public List<TutorialConfig> TutorialConfigList;
	public List<TutorialTriggerConfig> TutorialTriggerConfigList;

	public GameConfigCollection()
	{
		ArenaRulesList = MyConfigManager.Load<ArenaRulesJsonData>("arena_rules").rules;
		MidasConfigList = MyConfigManager.Load<MidasJsonData>("midas").rules;
		InitMidasCoin(MyConfigManager.Load<MidasCoinJsonData>("midas_coin").rules);
		PeakArenaAwardList = MyConfigManager.Load<PeakArenaAwardConfigList>("peak_arena_award").rules;
		ShopConfigList = MyConfigManager.Load<ShopJsonData>("shop").rules;
		GoodsConfigList = Rules<GoodsConfig>("goods");
		ComposeConfigList = Rules<ComposeConfig>("compose");
		VipConfigList = Rules<VipConfig>("vip");
		GiftConfigList = Rules<GiftConfig>("gift");
		ChargeShopList = Rules<ChargeShopData>("charge_shop");
		DayLoginConfigList = Rules<DayLoginActivityConfig>("day_login");
		DestinyAwardConfigList = Rules<DestinyAwardConfig>("destiny_award");
		GrowthFundAwardList = Rules<GrowthFundAwardConfig>("growth_fund_award");
		TodolistConfigList = Rules<TodolistConfig>("todolist");
		TodoAwardConfigList = Rules<TodoAwardListConfig>("todo_award");
		DungeonConfigList = Rules<DungeonInfo>("dungeons");
		BattleStageList = Rules<BattleStage>("battle_stage");
		SkillConfigList = Rules<SkillConfig>("skills");
		SkillLvConfigList = Rules<SkillLvConfigInfo>("skill_lv");
		SkillUnlockConfigList = Rules<SkillUnlockConfig>("skill_unlock");
		FeatureConfigList = Rules<FeatureConfig>("feature");
		SystemNoticeConfigList = Rules<SystemNoticeConfig>("system_notice");
		TutorialConfigList = Rules<TutorialConfig>("tutorial");
		TutorialTriggerConfigList = Rules<TutorialTriggerConfig>("tutorial_trigger");

		// each skill level row points at its skill
		foreach (var lvConfig in SkillLvConfigList)
		{
			// Find returns null when no skill has that id, leaving config null, and the first
			// match wins when ids repeat.
			lvConfig.config = SkillConfigList.Find(skill => skill.id == lvConfig.skill_id);
		}
	}

	/// <summary>
	/// Loads any table stored as an object whose rules field is a list of T; other classes also
	/// call it for tables this collection does not keep.
	/// </summary>
	public static List<T> Rules<T>(string table)
	{
		return MyConfigManager.Load<ConfigJsonData<T>>(table).rules;
	}

	/// <summary>
	/// Coins per role level, level 1 at index 0.
	/// </summary>
	void InitMidasCoin(List<MidasCoinConfig> rules)
	{
		// The array length is the highest level seen, e.g. levels 1, 2 and 5 give five slots with
		// slots for levels 3 and 4 left at zero.
		int maxLv = 0;
		foreach (var rule in rules)
		{
			maxLv = Math.Max(maxLv, rule.lv);
		}
		MidasCoinConfigList = new int[maxLv];
		foreach (var rule in rules)
		{
			// Levels must be at least 1 or the index falls out of range; a repeated level keeps
			// the last row's coin.
			MidasCoinConfigList[rule.lv - 1] = rule.coin;
		}
	}
}

/// <summary>
/// Wrapper for a table whose top level holds a rules list.
/// </summary>
public class ConfigJsonData<T>
{
	public List<T> rules;
}

/// <summary>
/// Challenge cooldown and challenge count, copied into MyArenaManager by SetArenaState.
/// </summary>
[Serializable]
public class ArenaRulesConfig
{
	public int challenge_cd;
	public int challenge_times;
	public int[] challenge_time_reset_cost;
	public int[] challenge_times_reset_cost;
}

public class ArenaRulesJsonData
{
	public ArenaRulesConfig rules;
}
