/*
 * Card for one skill-unlock entry. It shows the hero's frame, head and stars, the old and new
 * levels, and the name, description and icon of the first unlocked skill.
 */
using proto;
using UnityEngine;

public class UIHeroSkillUnlockItem : UIGridItem
{
	public tk2dSprite HeroFrame;
	public tk2dSprite HeroIcon;

	public tk2dSprite SkillIcon;

	public TextMesh HeroLevel_Old;
	public TextMesh HeroLevel_New;

	public TextMesh SkillName;
	public TextMesh SkillDesc;

	public UIStars Stars;

	private HeroSkillUnlockData _data;

	protected override void DoSetData (IGridDataHolder data)
	{
		_data = data as HeroSkillUnlockData;

		if (_data == null) {
			return;
		}

		// The frame color comes from heroConfig, not from heroData.
		HeroFrame.SetSprite("hero_icon_frame_" + (int)_data.heroInfo.heroConfig.color);
		HeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(),""+ _data.heroInfo.heroConfig.icon);
		
		HeroLevel_Old.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("skill_unlock_herolevel"),_data.old_hero.level);
		// The new level is wrapped in a color tag, while the old level uses the localized format.
		HeroLevel_New.text = string.Format("<color=#fef5b7ff>{0}</color>",_data.heroInfo.heroData.level);
		Stars.SetValueWithoutAnimation (_data.heroInfo.heroData.star);

		// Only the first unlocked skill is shown, and unlockedSkills must hold at least one id.
		SkillLvConfigInfo lvconfig = mySingleton<MySkillManager>.Instance.GetSkillConfig(_data.unlockedSkills[0]);

		// Without a config, the skill texts and icon keep whatever they showed before.
		if(lvconfig != null)
		{
			SkillName.text = lvconfig.config.name;
			SkillDesc.text = GameUtility.GetSkillDesc(_data.heroInfo,lvconfig,"683d00ff");
			SkillIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(),"s"+ lvconfig.config.icon);
		}
	}
}
