using UnityEngine;

/// <summary>
/// A hero of another player's line-up in a tip: name, level and stars.
/// </summary>
public class UIHeroBaseItem : UIGridItem
{
	public TextMesh Name;
	public TextMesh Level;

	protected override void DoSetData(IGridDataHolder data)
	{
		HeroBaseData hero = data as HeroBaseData;
		Name.text = hero.config.name;
		Level.text = "Lv." + hero.level + " " + new string('*', hero.star);
	}
}
