/// <summary>
/// Tab index + 1 of the rank screen.
/// </summary>
public enum RankType
{
	count_rank = 1,
	fight_rank = 2,
	level_rank = 3,
	stars_rank = 4,
}
