using System;

/// <summary>
/// A VIP level: the gold charged to reach it and what it grants.
/// </summary>
[Serializable]
public class VipConfig
{
	public int level;
	public int gold;
	public int reset_arena_cd_times;
	public int midas_times;
}

/// <summary>
/// A charge item of the shop SDK, by its shop uid.
/// </summary>
[Serializable]
public class ChargeShopData
{
	public string id;
	public string name;
	public int price;
	public int gold;
}
