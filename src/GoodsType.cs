/// <summary>
/// Goods categories by id with All at zero, plus goods subtypes and locations.
/// </summary>
public enum GoodsType
{
	All = 0,
	Equip = 1,
	Consumable = 2,
	Fragments = 3,
	Box = 4,
	SoulStones = 5,
	HeroCard = 6,
}

public enum GoodsSubType
{
	Consumable_HpAndEnergy = 10,
	Consumable_Exp = 11,
}

public enum GoodsLocation
{
	Backpack = 1,
	Hero = 2,
}
