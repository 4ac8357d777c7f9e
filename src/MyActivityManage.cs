/*
 * Indexes activity config rows into dictionaries when the singleton is built: destiny awards by
 * id, day-login gifts by day, growth fund awards by award id, destiny tab texts by type and maze
 * score awards by id. DestinyStateList starts empty and HasDestiny false here, and the growth
 * fund's single gold record sits alongside.
 */
using System;
using System.Collections.Generic;
using proto;

public class MyActivityManage : mySingleton<MyActivityManage>
{
	public bool HasDestiny;
	public readonly Dictionary<int, t_destiny_award_state> DestinyStateList = new Dictionary<int, t_destiny_award_state>();
	public readonly Dictionary<int, DestinyConfig> DestinyConfig = new Dictionary<int, DestinyConfig>();
	public readonly Dictionary<int, DestinyAwardConfig> DestinyAwardConfig = new Dictionary<int, DestinyAwardConfig>();
	public readonly Dictionary<int, DayLoginActivityConfig> DayLoginConfig = new Dictionary<int, DayLoginActivityConfig>();
	public readonly Dictionary<int, GrowthFundAwardConfig> GrowthAwardList = new Dictionary<int, GrowthFundAwardConfig>();
	public readonly Dictionary<int, MazeScoreAwardConfig> MazeScoreAwardList = new Dictionary<int, MazeScoreAwardConfig>();
	public GrowthConfig GrowthConfig;

	public MyActivityManage()
	{
		// Uses the shared game collection, which loads every game table the first time any caller
		// asks for it.
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		// In each loop a later row with the same key replaces the earlier one.
		foreach (var config in collection.DestinyAwardConfigList)
			DestinyAwardConfig[config.id] = config;
		foreach (var config in collection.DayLoginConfigList)
			DayLoginConfig[config.day] = config;
		foreach (var config in collection.GrowthFundAwardList)
			GrowthAwardList[config.award_id] = config;
		// Destiny texts and maze score awards are read straight from their tables, as the game
		// collection does not keep them.
		foreach (var config in GameConfigCollection.Rules<DestinyConfig>("destiny"))
			DestinyConfig[config.type] = config;
		foreach (var config in GameConfigCollection.Rules<MazeScoreAwardConfig>("maze_score_award"))
			MazeScoreAwardList[config.id] = config;
		// growth_fund holds one record rather than a list, so it needs its own wrapper.
		GrowthConfig = MyConfigManager.Load<GrowthConfigJsonData>("growth_fund").rules;
	}
}

/// <summary>
/// The text of one destiny tab, by award type.
/// </summary>
[Serializable]
public class DestinyConfig
{
	public int type;
	public string content;
}

[Serializable]
public class GrowthConfig
{
	public int gold;
}

public class GrowthConfigJsonData
{
	public GrowthConfig rules;
}

[Serializable]
public class MazeScoreAwardConfig
{
	public int id;
	public int[] goods_tid;
	public int[] goods_num;
}
