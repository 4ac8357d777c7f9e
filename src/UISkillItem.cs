using proto;

/// <summary>
/// A hero's skill slot as shown by UIHeroSkillItem: the skill's level config, and the hero's skill
/// data, null while the skill is not learned.
/// </summary>
public class UISkillItem : IGridDataHolder
{
	public HeroInfo heroInfo;
	public SkillLvConfigInfo skill_config;
	public p_hero_skill skill_data;
}
