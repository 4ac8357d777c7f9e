/// <summary>
/// One stack of goods: in the bag, worn by a hero (HeroID), or built only for display.
/// </summary>
public class GoodsNode : IGridDataHolder
{
	public int Id { get; set; }
	public int TypeId { get; set; }
	public int Number { get; set; }
	public int HeroID;
	public int Star;
	public int Strengthen;
	public GoodsConfig Config;

	public HeroInfo LocateHero
	{
		get { return HeroID > 0 ? mySingleton<MyHeroManager>.Instance.getHeroInfo(HeroID) : null; }
	}

	public GoodsNode Init(int id, int typeId, int number, int heroId, int star, int strengthen, GoodsConfig config, int pos)
	{
		Id = id;
		TypeId = typeId;
		Number = number;
		HeroID = heroId;
		Star = star;
		Strengthen = strengthen;
		Config = config;
		return this;
	}

	public GoodsNode Clone()
	{
		return (GoodsNode)MemberwiseClone();
	}
}
