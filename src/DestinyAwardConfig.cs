using System;

/// <summary>
/// A destiny award; type 1 is bought, the others are received.
/// </summary>
[Serializable]
public class DestinyAwardConfig : IGridDataHolder
{
	public int id;
	public int type;
	public string desc;
	public int goods_tid;
	public int goods_num;
}

/// <summary>
/// The gift of one day of the day-login activity, opened by charging gold on that day.
/// </summary>
[Serializable]
public class DayLoginActivityConfig
{
	public int day;
	public int gold;
	public int price_org;
	public int price_now;
	public int[] goods_tid;
	public int[] goods_num;
}

[Serializable]
public class GrowthFundAwardConfig
{
	public int award_id;
	public int level;
	public int gold;
}
