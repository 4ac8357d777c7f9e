/*
 * Builds lookups from the "game" config collection: dungeon info, player state and battle stages
 * by id, and for each dungeon type a linked list of dungeon states with a parallel list of
 * chapters. Each chapter's First and Last nodes mark its run in its type's list. Dungeons of type
 * None are only indexed by id. SetDungeonState attaches progress to a state. GetDungeonCurrent
 * walks back from the end of a type's list to the last node with progress, and GetDungeonNext
 * takes the node after it, or the first node when none has progress.
 */
using System.Collections.Generic;

/// <summary>
/// The dungeons of each type in one list, ordered by chapter, with the chapters as runs of it.
/// </summary>
public class MyDungeonManager : mySingleton<MyDungeonManager>
{
	readonly Dictionary<int, DungeonInfo> _infos = new Dictionary<int, DungeonInfo>();
	readonly Dictionary<int, DungeonState> _states = new Dictionary<int, DungeonState>();
	readonly Dictionary<int, BattleStage> _stages = new Dictionary<int, BattleStage>();
	readonly Dictionary<DungeonType, LinkedList<DungeonState>> _dungeons = new Dictionary<DungeonType, LinkedList<DungeonState>>();
	readonly Dictionary<DungeonType, LinkedList<DungeonChapter>> _chapters = new Dictionary<DungeonType, LinkedList<DungeonChapter>>();

	public MyDungeonManager()
	{
		GameConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
		foreach (var stage in collection.BattleStageList)
			_stages[stage.id] = stage;

		List<DungeonInfo> infos = new List<DungeonInfo>(collection.DungeonConfigList);
		// Sorting by chapter and then id keeps each chapter's dungeons next to each other, which
		// the test against the last chapter below relies on; unsorted chapters 2, 1, 2 would
		// create chapter 2 twice.
		infos.Sort((a, b) => a.chapter != b.chapter ? a.chapter - b.chapter : a.id - b.id);
		foreach (var info in infos)
		{
			_infos[info.id] = info;
			// A None dungeon gets an info entry but no state, so SetDungeonState ignores its id.
			if (info.type == DungeonType.None)
				continue;
			LinkedList<DungeonState> dungeons;
			LinkedList<DungeonChapter> chapters;
			if (!_dungeons.TryGetValue(info.type, out dungeons))
			{
				dungeons = _dungeons[info.type] = new LinkedList<DungeonState>();
				chapters = _chapters[info.type] = new LinkedList<DungeonChapter>();
			}
			else
				chapters = _chapters[info.type];

			LinkedListNode<DungeonChapter> chapter = chapters.Last;
			// A new chapter node is made only when the sorted run reaches a new chapter id, and
			// its Level_Min starts at that dungeon's lv.
			if (chapter == null || chapter.Value.id != info.chapter)
				chapter = chapters.AddLast(new DungeonChapter() { id = info.chapter, Type = info.type, Level_Min = info.lv });
			DungeonState state = _states[info.id] = new DungeonState() { Chapter = chapter, dungeonConfig = info };
			// Last moves to every appended node, while First is set only once, for the chapter's
			// first dungeon.
			chapter.Value.Last = dungeons.AddLast(state);
			if (chapter.Value.First == null)
				chapter.Value.First = chapter.Value.Last;
			// Level_Min keeps the smallest lv in the chapter; lvs 10, 5, 8 give 5.
			if (info.lv < chapter.Value.Level_Min)
				chapter.Value.Level_Min = info.lv;
		}
	}

	public DungeonInfo GetDungeonInfo(int id)
	{
		DungeonInfo info;
		_infos.TryGetValue(id, out info);
		return info;
	}

	/// <summary>
	/// Records the player's times and last finish of a dungeon.
	/// </summary>
	public void SetDungeonState(int id, int times, int lastFinishTime)
	{
		DungeonState state;
		// Unknown ids, including those of None dungeons, are ignored.
		if (_states.TryGetValue(id, out state))
			state.dungeonState = new DungeonStateInfo() { times = times, last_finish_time = lastFinishTime };
	}

	public BattleStage GetBattleStage(int id)
	{
		BattleStage stage;
		_stages.TryGetValue(id, out stage);
		return stage;
	}

	public LinkedListNode<DungeonChapter> GetChapter(int id, DungeonType type)
	{
		LinkedList<DungeonChapter> chapters;
		if (_chapters.TryGetValue(type, out chapters))
		{
			for (var node = chapters.First; node != null; node = node.Next)
			{
				if (node.Value.id == id)
					return node;
			}
		}
		return null;
	}

	/// <summary>
	/// The last dungeon played, null when none is.
	/// </summary>
	public LinkedListNode<DungeonState> GetDungeonCurrent(DungeonType type)
	{
		LinkedList<DungeonState> dungeons;
		if (_dungeons.TryGetValue(type, out dungeons))
		{
			// Returns the latest node in list order that has progress, even when earlier nodes
			// have none.
			for (var node = dungeons.Last; node != null; node = node.Previous)
			{
				if (node.Value.dungeonState != null)
					return node;
			}
		}
		return null;
	}

	/// <summary>
	/// The dungeon after the last one played, null when all are played.
	/// </summary>
	public LinkedListNode<DungeonState> GetDungeonNext(DungeonType type)
	{
		LinkedList<DungeonState> dungeons;
		if (!_dungeons.TryGetValue(type, out dungeons))
			return null;
		// With states A, B, C and only A recorded, current is A and next is B; with none recorded
		// next is A; with C recorded next is null.
		LinkedListNode<DungeonState> current = GetDungeonCurrent(type);
		return current == null ? dungeons.First : current.Next;
	}
}
