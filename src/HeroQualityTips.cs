/*
 * Shows a hero's current quality, attack and life, and previews the values at the next quality.
 * The preview takes the growth config for the next color at the hero's level and the career's
 * coefficients, scales them by the hero's star, and adds the result to the base stats.
 */
using System;
using proto;
using UnityEngine;


public class HeroQualityTips : FloatingTips
{

    public TextMesh Quality;
    public TextMesh Attack;
    public TextMesh Life;
	public TextMesh _Quality;
	public TextMesh _Attack;
	public TextMesh _Life;
	public TextMesh _Label;

	protected override void _Awake()
	{
		base._Awake();
	}

    protected override void _SetData(ITipData value)
{
		// Comma-separated labels; index 0 labels life and index 1 attack, so the text needs at
		// least two entries.
		string[] propNames = mySingleton<MyLanguageManager>.Instance.GetSysText("guild_guard_prop").Split(',');
        HeroQualityTipsData data = value as HeroQualityTipsData;
	  	Quality.text = String.Format("{0}:  {1}", mySingleton<MyLanguageManager>.Instance.GetSysText("hero_quality"),mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + data.Hero.heroData.color.ToString()));
	  	Attack.text = String.Format("{0}:  {1}", propNames[1], data.Hero.heroData.phy_att.ToString());
	  	Life.text = String.Format("{0}:  {1}", propNames[0], data.Hero.heroData.hp.ToString());
			// Colors above Purple pass Star_4's numeric value into the evolve hint, all others
			// Star_3's.
			if (data.Hero.heroData.color > (int)HeroColor.Purple)
			{
                _Label.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_evolve_star_tips"), ((int)HeroColor.Star_4));
			}
			else
			{
                _Label.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_evolve_star_tips"), ((int)HeroColor.Star_3));
			}
			HeroColor nextColor = (HeroColor)(data.Hero.heroData.color + 1);
			HeroGrowthConfig growth = mySingleton<MyHeroManager>.Instance.GetGrowthConfig(nextColor, data.Hero.heroData.level);
			HeroOccupationConsume occupation = mySingleton<MyHeroManager>.Instance.GetHeroOccupationInfo(data.Hero.heroConfig.career);
			// Gain is (growth*coeff + base)*(1 + (star-1)*factor) - base; with growth.hp 100,
			// coeff 1.5, base 200, star 3 and factor 0.1 that is 350*1.2 - 200 = 220, shown below
			// as floor(220) + 200 = 420.
			double hpGain = (((double)growth.hp * occupation.hp_coeff + (double)data.Hero.heroConfig.hp) * (1f + (((double)data.Hero.heroData.star - 1d)) * growth.factor)) - (double)data.Hero.heroConfig.hp;
			double attackGain = (((double)growth.att * occupation.att_coeff + (double)data.Hero.heroConfig.phy_att) * (1f + (((double)data.Hero.heroData.star - 1f)) * growth.factor)) - (double)data.Hero.heroConfig.phy_att;
			_Quality.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + (data.Hero.heroData.color + 1));
			_Attack.text =(Math.Floor(attackGain) + data.Hero.heroConfig.phy_att).ToString();
			_Life.text = (Math.Floor(hpGain) + data.Hero.heroConfig.hp).ToString();
	}
}

public class HeroQualityTipsData : ITipData
{
	public HeroInfo Hero;
}
