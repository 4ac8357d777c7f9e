using System;
using System.Collections.Generic;

/// <summary>
/// A chapter of one dungeon type: the run First..Last of the type's dungeon list.
/// </summary>
public class DungeonChapter
{
	public int id;
	public DungeonType Type;
	public int Level_Min;
	public LinkedListNode<DungeonState> First;
	public LinkedListNode<DungeonState> Last;
}

public class DungeonState : IGridDataHolder
{
	public LinkedListNode<DungeonChapter> Chapter;
	public DungeonInfo dungeonConfig;
	public DungeonStateInfo dungeonState;
}

/// <summary>
/// A dungeon row; stages are its battle stages in order.
/// </summary>
[Serializable]
public class DungeonInfo
{
	public int id;
	public string name;
	public DungeonType type;
	public int chapter;
	public int lv;
	public int cd;
	public int times;
	public int[] drops;
	public int[] open_week;
	public int[] stages;
}

/// <summary>
/// The player's record of a dungeon, null until it is played.
/// </summary>
public class DungeonStateInfo
{
	public int times;
	public int last_finish_time;
}

[Serializable]
public class BattleStage
{
	public int id;
	public string scene;
}
