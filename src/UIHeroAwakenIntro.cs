/*
 * A popup that compares a hero's current HP and attack with the values at the next color and lists
 * the stones needed to awaken. setData must be called before activation, because _OnActived reads
 * the stored hero and builds all the text at that point.
 */
using UnityEngine;

public class UIHeroAwakenIntro : UIPopBase {
	public TextMesh Title;
	public tk2dUIItem BtnClose;
	public TextMesh UseStone;
	public TextMesh StrIntro;
	public TextMesh NewStrIntro;
	private HeroInfo _Hero = null;

	protected override void _Awake()
	{
		BtnClose.OnClick += Close;
		Title.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_awake_Details");
	}
	
	protected override void _OnActived() 
	{
		// The label text is split on commas, and only its first two parts are used, as the HP and
		// attack labels.
		string[] perText = mySingleton<MyLanguageManager>.Instance.GetSysText ("guild_guard_prop").Split (',');
		StrIntro.text = string.Format ("{0} : {1}\n\n{2} : {3}", perText [0], _Hero.heroData.hp.ToString(), perText [1], _Hero.heroData.phy_att.ToString());
		
		HeroColor color = (HeroColor)( _Hero.heroData.color + 1 );
		HeroGrowthConfig gconfig = mySingleton<MyHeroManager>.Instance.GetGrowthConfig ( color , _Hero.heroData.level );
		HeroOccupationConsume occupation = mySingleton<MyHeroManager>.Instance.GetHeroOccupationInfo( _Hero.heroConfig.career );
		// Growth at the next color is (growth hp × career hp coefficient + base hp) × (1 + (star −
		// 1) × factor) − base hp. For example, growth 100, coefficient 1.5, base 200, star 3 and
		// factor 0.1 give 350 × 1.2 − 200 = 220, which is floored and shown with the base added as
		// 420.
		double hp = (gconfig.hp * occupation.hp_coeff + _Hero.heroConfig.hp ) * ( 1 + ( _Hero.heroData.star - 1 ) * gconfig.factor ) - _Hero.heroConfig.hp;
		double att = (gconfig.att * occupation.att_coeff + _Hero.heroConfig.phy_att ) * ( 1 + ( _Hero.heroData.star - 1 ) * gconfig.factor ) - _Hero.heroConfig.phy_att;
		NewStrIntro.text = string.Format ("{0}\n\n{1}", (System.Math.Floor (hp) + _Hero.heroConfig.hp).ToString (), (System.Math.Floor (att) + _Hero.heroConfig.phy_att).ToString ());
		HeroAwakenConsume config = mySingleton<MyHeroManager> .Instance.GetHeroAwakenInfo( _Hero.heroData.avatar );
		
		UseStone.text = string.Empty;
		// Zero goods ids are skipped. Each other id adds a line of the form name :owned/needed,
		// with a newline placed before every entry after index 0.
		for(int i = 0; i < config.goods_tid.Length; i++)
		{
			if(config.goods_tid[i] != 0)
			{
				GoodsTypeCollection collection = MyGoodsManager.Instance.GetCollection(config.goods_tid[i]);
				if(i == 0)
					UseStone.text += string.Format("{0} :{1}/{2}", collection.Config.name, collection.Count.ToString(), config.goods_num[i]);
				else
					UseStone.text += string.Format("\n{0} :{1}/{2}", collection.Config.name, collection.Count.ToString(), config.goods_num[i]);
			}
		}
	}

	public void setData(HeroInfo hero)
	{
		_Hero = hero;
	}

}
