/// <summary>
/// Also the formation key; a dungeon battle is dungeon type * 100 + chapter.
/// </summary>
public enum BattleType
{
	ArenaChallenge = 2,
	ArenaDefend = 3,
	ArenaRecord = 4,
	Tower = 5,
	PeakArena = 10,
	PeakArena_Attack_1 = 11,
	PeakArena_Attack_2 = 12,
	PeakArena_Attack_3 = 13,
	PeakArena_Defend_1 = 21,
	PeakArena_Defend_2 = 22,
	PeakArena_Defend_3 = 23,
	Blue = 401,
	Kong = 402,
}

public enum DungeonType
{
	None = 0,
	Normal = 1,
	Elite = 2,
	Evil = 3,
	Material = 4,
}
