/*
 * Popup comparing a hero's current quality, hp and physical attack with the values it would have
 * at the next quality color. setData must store the hero before _OnActived runs, because
 * activation reads it without a null check. The next-color values come from the growth config for
 * that color at the hero's current level, scaled by the career's coefficients and the hero's star
 * count.
 */
using UnityEngine;

public class UIHeroQualityIntro : UIPopBase {
	
	public tk2dUIItem BtnClose;
	
	public TextMesh StrIntro;
	
	public TextMesh NewStrIntro;
	
	private HeroInfo _Hero;
	
	private int[] _invisibleProps;
	
	protected override void _Awake ()
	{
		BtnClose.OnClick += Close;
	}
	
	protected override void _OnActived()
	{
		string[] labels = mySingleton<MyLanguageManager>.Instance.GetSysText("guild_guard_prop").Split(new char[]{','});
		string color = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + _Hero.heroData.color.ToString());
		
		// The quality line comes first, then hp and attack, labelled by the first two
		// comma-separated entries of the guild_guard_prop text.
		StrIntro.text = string.Format("{4} : {5}\n\n{0} : {1}\n\n{2} : {3}", labels[0], _Hero.heroData.hp.ToString(), labels[1], _Hero.heroData.phy_att.ToString(), mySingleton<MyLanguageManager>.Instance.GetSysText("hero_quality"), color);

		HeroColor new_color = (HeroColor) (_Hero.heroData.color+1);

		HeroGrowthConfig config = mySingleton<MyHeroManager>.Instance.GetGrowthConfig (new_color, _Hero.heroData.level);
		HeroOccupationConsume occupation = mySingleton<MyHeroManager>.Instance.GetHeroOccupationInfo (_Hero.heroConfig.career);
		
		Debug.Log("hp : " + config.hp + " ,factor : " + config.factor);
				
		// Example: growth hp 100, hp_coeff 1.5, base hp 200, star 3 and factor 0.1 give (150 +
		// 200) * 1.2 - 200 = 220, shown below as floor(220) + 200 = 420.
		double new_hp_increment = (config.hp * occupation.hp_coeff + _Hero.heroConfig.hp) * (1 + (_Hero.heroData.star - 1) * config.factor) - _Hero.heroConfig.hp;
		double new_phy_att_increment = (config.att * occupation.att_coeff + _Hero.heroConfig.phy_att) * (1 + (_Hero.heroData.star - 1) * config.factor) - _Hero.heroConfig.phy_att;
		
		string new_quality = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + (_Hero.heroData.color+1).ToString());
		Debug.Log("hp : " + new_hp_increment.ToString() + " , att : " + new_phy_att_increment.ToString());
		// The new block lists quality, then hp, then attack.
		NewStrIntro.text = string.Format("{2}\n\n{0}\n\n{1}", (System.Math.Floor(new_hp_increment) + _Hero.heroConfig.hp).ToString(), (System.Math.Floor(new_phy_att_increment) + _Hero.heroConfig.phy_att).ToString(), new_quality);
	}
	
	public void setData(HeroInfo hero)
	{
		this._Hero = hero;
	}
}
