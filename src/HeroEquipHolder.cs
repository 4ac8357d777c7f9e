/// <summary>
/// Grid data holder that pairs one equipment entry with a hero.
/// </summary>
public class HeroEquipHolder : IGridDataHolder
{
	public proto.p_hero_equip equip;
	public HeroInfo hero;
}
