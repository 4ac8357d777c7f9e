/*
 * Covers the hero screen: quality advance, awakening, equip slots, stone markers, the skill unlock
 * popup, the growth table, hero cards, the equip menu and skill items. Refused clears the tint
 * notice, sends a request through HeroController directly, and returns whatever notice arrives,
 * which tests compare with Notice(code). Between requests, World is changed under its lock to
 * reach each refusal in turn. Most tests log in first, and several end by checking that
 * UnityPlayer.Errors is 0.
 */
using System.Linq;
using proto;
using UnityEngine;
using Xunit;

public class HeroesTests : GameTest
{
	static MyHeroManager Heroes
	{
		get { return mySingleton<MyHeroManager>.Instance; }
	}

	static TextMesh Tint
	{
		get { return mySingleton<MyUIManager>.Instance.UI_TextTint.Text; }
	}

	static UIHeroes OpenHeroes()
	{
		// The second main-menu button opens the heroes screen, which is on top after one frame.
		mySingleton<MyUIManager>.Instance.UI_MainMenu.Buttons[1].SimulateClick();
		UnityPlayer.Frame(0.02f);
		return (UIHeroes)Layer.GetTop();
	}

	static void Pick(UIHeroes heroes, int heroId)
	{
		// First throws if no hero cell has that id.
		heroes.Heroes.Items.Cast<UIEmbattleHero>().First(item => item.HeroInfo.id == heroId).UIItem.SimulateClick();
	}

	/// <summary>
	/// Sends a request as its popup would and returns the notice of the refusal.
	/// </summary>
	static string Refused(System.Action send)
	{
		// Clearing first makes a repeat of the last notice detectable. If nothing arrives within
		// RunUntil's 300 frames, the result is "".
		Tint.text = "";
		send();
		RunUntil(() => Tint.text != "");
		return Tint.text;
	}

	static string Notice(int code)
	{
		return mySingleton<MyLanguageManager>.Instance.GetServerNotice(code);
	}

	[Fact]
	public void AQualityAdvanceThroughThePopupSpendsTheStonesAndTheDetailsShowTheNewColour()
	{
		Login();
		UIHeroes heroes = OpenHeroes();
		Assert.Equal("Ardent Knight", heroes.Details.Text_HeroName.text);
		// Stone Guard: green, level 6, three stars; the green row asks level 5, three stars and 5 of the 8 stones.
		Pick(heroes, 4);
		Assert.Equal("Stone Guard", heroes.Details.Text_HeroName.text);
		Assert.Equal("Advance", heroes.Details.Btn_QualityAdvance_Label.text);
		Assert.Equal("747", heroes.Details.Text_Score.text);
		heroes.Details.Btn_QualityAdvance.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIHeroQualityAdvance advance = (UIHeroQualityAdvance)Layer.GetTop();
		// 8 stones held of the 5 asked.
		Assert.Equal("8/5", advance.ProgressbarLabel.text);
		Assert.Equal("Blue", advance.NewHeroQualityLabel.text);
		advance.BtnQuality.SimulateClick();
		UnityPlayer.Frame(0.02f);
		((UIMessageBox)Layer.GetTop()).ButtonOK.SimulateClick();
		RunUntil(() => heroes.Upgrade.text != "");

		// Trace: the colour goes from 2 to 3, the score from 747 to 843, and the stones from 8 - 5
		// to 3, on both client and server.
		Assert.Equal("Stone Guard 2/3 -> 3/3", heroes.Upgrade.text);
		Assert.Equal("843", heroes.Details.Text_Score.text);
		Assert.Equal(3, Heroes.getHeroInfo(4).heroData.color);
		Assert.Equal(3, MyGoodsManager.Instance.GetCountByTypeID(10031));
		lock (World)
		{
			Assert.Equal(3, World.heroes.Find(hero => hero.id == 4).color);
			Assert.Equal(3, World.CountOf(10031));
		}
		// Tapping the mask closes the heroes screen.
		heroes.Mask.SimulateClick();
		UnityPlayer.Frame(0.02f);
		Assert.False(heroes.IsShow);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void AQualityAdvanceShortOfStarsShowsTheTipsAndShortOfStarsLevelOrStonesIsRefused()
	{
		Login();
		UIHeroes heroes = OpenHeroes();
		// Frost Mage has one star of the three: the tips show the next colour instead of the popup.
		Pick(heroes, 2);
		heroes.Details.Btn_QualityAdvance.SimulateClick();
		HeroQualityTips tips = heroes.gameObject.GetComponentsInChildren<HeroQualityTips>().Single(tip => tip.IsShow);
		Assert.Equal("Orange", tips._Quality.text);
		Assert.Equal("Needs 3 stars to advance.", tips._Label.text);
		// The tips open inside the heroes screen, so no new layer is pushed.
		Assert.Equal(UIConfig.ui_Heroes, Layer.GetTop().Name);

		HeroController controller = mySingleton<MyNetManager>.Instance.heroController;
		Assert.Equal(Notice(GameServer.Result.StarTooLow), Refused(() => controller.HeroQualityAdvance(new m_hero_upgrade_stage_tos { hero_id = 2 })));
		// Three refusals in turn: the mage's stars, then the guard at level 4 below the asked 5,
		// then the guard back at level 6 but with 4 stones of 5.
		lock (World)
			World.heroes.Find(hero => hero.id == 4).level = 4;
		Assert.Equal(Notice(GameServer.Result.LevelTooLow), Refused(() => controller.HeroQualityAdvance(new m_hero_upgrade_stage_tos { hero_id = 4 })));
		lock (World)
		{
			World.heroes.Find(hero => hero.id == 4).level = 6;
			World.goods.Find(stack => stack.type_id == 10031).num = 4;
		}
		Assert.Equal(Notice(GameServer.Result.NotEnoughGoods), Refused(() => controller.HeroQualityAdvance(new m_hero_upgrade_stage_tos { hero_id = 4 })));
		lock (World)
		{
			// None of the refusals changed the colour (2) or the stones (4).
			Assert.Equal(2, World.heroes.Find(hero => hero.id == 4).color);
			Assert.Equal(4, World.CountOf(10031));
		}
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void OnlyAnOrangeHeroOfLevel20AndFourStarsWithItsTasksDoneAwakensAndItSpendsEveryMaterial()
	{
		lock (World)
			World.daily_tasks.Find(task => task.activity_id == 3).state = 0;
		Login();
		UIHeroes heroes = OpenHeroes();
		// Swift Archer is orange but level 4: the button stays on the quality advance, which is not ready.
		Pick(heroes, 3);
		Assert.Equal("Advance", heroes.Details.Btn_QualityAdvance_Label.text);
		heroes.Details.Btn_QualityAdvance.SimulateClick();
		// The archer shows a hint notice in place of a popup.
		Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_evolve_tips"), Tint.text);

		Pick(heroes, 1);
		Assert.Equal("Awaken", heroes.Details.Btn_QualityAdvance_Label.text);
		heroes.Details.Btn_QualityAdvance.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIHeroAwaken awaken = (UIHeroAwaken)Layer.GetTop();
		// Ardent Knight's awakening asks for daily tasks 1 and 3, and task 3 is not done.
		Assert.False(awaken.BtnAwaken.gameObject.activeSelf);
		Assert.True(awaken.BtnExplain.gameObject.activeSelf);
		HeroController controller = mySingleton<MyNetManager>.Instance.heroController;
		Assert.Equal(Notice(GameServer.Result.TasksNotDone), Refused(() => controller.HeroAwaken(new m_hero_revolution_tos { hero_id = 1 })));
		lock (World)
			World.daily_tasks.Find(task => task.activity_id == 3).state = 1;
		// Refreshes the client's task states, which is what makes the awaken button appear.
		mySingleton<MyNetManager>.Instance.todolistController.GetActivityState();
		RunUntil(() => awaken.BtnAwaken.gameObject.activeSelf);
		Assert.False(awaken.BtnExplain.gameObject.activeSelf);
		Assert.Equal("Red", awaken.NewHeroQualityLabel.text);
		awaken.BtnAwaken.SimulateClick();
		UnityPlayer.Frame(0.02f);
		((UIMessageBox)Layer.GetTop()).ButtonOK.SimulateClick();
		RunUntil(() => heroes.Upgrade.text != "");
		// After awakening the button hides, both materials drop to 0 and the stones show 0/120.
		Assert.Equal("Ardent Knight 5/4 -> 6/4", heroes.Upgrade.text);
		Assert.False(heroes.Details.Btn_QualityAdvance.gameObject.activeSelf);
		Assert.Equal(0, MyGoodsManager.Instance.GetCountByTypeID(10032));
		Assert.Equal(0, MyGoodsManager.Instance.GetCountByTypeID(51001));
		Assert.Equal("0/120", heroes.Details.Text_Stones.text);

		foreach (int below in new[] { 3, 1 })
			Assert.Equal(Notice(GameServer.Result.NotReadyToAwaken), Refused(() => controller.HeroAwaken(new m_hero_revolution_tos { hero_id = below })));
		lock (World)
		{
			p_hero guard = World.heroes.Find(hero => hero.id == 4);
			// The guard now has the level, stars and colour to awaken but lacks the materials, so
			// the server answers NotEnoughGoods.
			guard.level = 20;
			guard.star = 4;
			guard.color = 5;
		}
		Assert.Equal(Notice(GameServer.Result.NotEnoughGoods), Refused(() => controller.HeroAwaken(new m_hero_revolution_tos { hero_id = 4 })));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void EachWornItemShowsInTheSlotOfItsSubtype()
	{
		Login();
		UIHeroes heroes = OpenHeroes();
		// The knight's sword (subtype 10) is in the first slot; armor (subtype 11) put on the guard goes to the second.
		Assert.True(heroes.Details.HeroEquips[0].Goods.gameObject.activeSelf);
		Pick(heroes, 4);
		mySingleton<MyNetManager>.Instance.heroController.EquipOn(7, 4);
		RunUntil(() => heroes.Details.HeroEquips[1].Goods.gameObject.activeSelf);

		Assert.Equal(new[] { 0, 7, 0, 0, 0, 0 }, Heroes.getHeroInfo(4).heroData.equips.Select(equip => equip.id));
		Assert.False(heroes.Details.HeroEquips[0].Goods.gameObject.activeSelf);
		Assert.False(heroes.Details.HeroEquips[1].Empty.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void StonesMarkTheHeroTheyRaiseAStarAndTheHeroTheySummon()
	{
		Login();
		// 25 Frost Mage stones of the 20 for its second star; 12 Dawn Priest stones of the 10 that summon it.
		HeroInfo mage = Heroes.getHeroInfo(2);
		Assert.True(Heroes.DetectHeroUpgrade(mage));
		Assert.False(Heroes.DetectHeroUpgrade(Heroes.getHeroInfo(1)));
		// The unowned heroes are looked up under the keys -1004 and -1006 of GetHeroList.
		Assert.True(Heroes.DetectHeroSummon(Heroes.GetHeroList()[-1004]));
		Assert.False(Heroes.DetectHeroSummon(Heroes.GetHeroList()[-1006]));
		// 19 stones are one short of the 20 for the second star, so the marker goes away.
		MyGoodsManager.Instance.ChangeGoodsNumber(9, 19);
		Assert.False(Heroes.DetectHeroUpgrade(mage));
	}

	[Fact]
	public void ASkillOpenedByALevelShowsItsPopupOnceTheBattleSceneLoads()
	{
		Login();
		// One large potion takes Swift Archer from level 4 to 5, where its second skill opens.
		m_goods_use_tos use = new m_goods_use_tos();
		use.goods_list.Add(new t_goods_use_one { goods_id = 2, hero_id = 3, num = 1 });
		mySingleton<MyNetManager>.Instance.goodsController.UseGoodsConsumables(use);
		RunUntil(() => Heroes.SkillUnlockDataList.Count == 1);
		UnityPlayer.Frame(0.02f);
		// The unlock is queued, but no popup shows on the main scene.
		Assert.Null(Layer.GetTop());

		Application.LoadLevel(MyBattleManager.BATTLE_LEVEL);
		// The popup appears only once the battle level has loaded.
		RunUntil(() => Layer.GetTop() is UIHeroSkillUnlock);
		UIHeroSkillUnlock popup = (UIHeroSkillUnlock)Layer.GetTop();
		Assert.Equal("Volley", popup.UnlockItem.SkillName.text);
		Assert.Equal("Hero level 4", popup.UnlockItem.HeroLevel_Old.text);
		Assert.Equal("<color=#fef5b7ff>5</color>", popup.UnlockItem.HeroLevel_New.text);
		popup.Mask.SimulateClick();
		Assert.False(popup.IsShow);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheTopHeroLevelHasItsGrowthConfig()
	{
		// Runs without Login. Row 20 is placed at MAX_HERO_LEVEL, and the lookup must return that
		// very object, so the top level is indexed in bounds.
		Heroes.Initialize();
		HeroGrowthConfig[] green = Heroes.HeroGrowthConfigMap[HeroColor.Green];
		green[MyHeroManager.MAX_HERO_LEVEL] = green[20];
		Assert.Same(green[20], Heroes.GetGrowthConfig(HeroColor.Green, MyHeroManager.MAX_HERO_LEVEL));
	}

	[Fact]
	public void AHeroCardShowsTheStarsAndSkillsOfItsHero()
	{
		Login();
		HeroCard card = mySingleton<MyUIManager>.Instance.CreateView<HeroCard>("UI/HeroCard");
		HeroCard completed = null;
		card.OnCardCompleted += done => completed = done;
		card.SetHero(Heroes.getHeroInfo(4));
		// Three of five stars for the guard. At level 6 the third skill icon is empty.
		Assert.Equal(new[] { true, true, true, false, false }, card.Stars.Select(star => star.gameObject.activeSelf));
		// Level 6: the third skill opens at level 10.
		Assert.Equal(new[] { "s51", "s52", null }, card.Skills.Select(skill => skill.CurrentSprite == null ? null : skill.CurrentSprite.name));
		// OnCardCompleted has already fired inside SetHero, passing the card itself.
		Assert.Same(card, completed);
		Assert.Equal("1005", card.NameSprite.sprite.name);
		// The config overload shows an unowned hero, here with three stars.
		card.SetHero(Heroes.GetHeroConfig(1006));
		Assert.Equal(3, card.Stars.Count(star => star.gameObject.activeSelf));
		// Dispose releases the card sprite.
		card.Dispose();
		Assert.Null(card.CardSprite.sprite);
	}

	[Fact]
	public void TheEquipMenuFollowsItsFocusAndAnswersWithTheUserData()
	{
		UIHeroes_EquipMenu menu = mySingleton<MyUIManager>.Instance.CreateView<UIHeroes_EquipMenu>("UI/UIHeroes_EquipMenu");
		Transform focus = new GameObject("Focus").transform;
		focus.position = new Vector3(100, 50, 0);
		var answers = new System.Collections.Generic.List<string>();
		menu.SetFocus(focus, (action, data) => answers.Add(action + " " + data), "slot 10");
		Assert.True(menu.IsShow);
		// The menu sits 60 above its focus, (100,50) → (100,110), and follows the focus on the
		// next frame to (0,60).
		Assert.Equal(new Vector3(100, 110, 0), menu.transform.position);
		focus.position = new Vector3(0, 0, 0);
		UnityPlayer.Frame(0.02f);
		Assert.Equal(new Vector3(0, 60, 0), menu.transform.position);
		menu.UIItem_Action.SimulateClick();
		menu.UIItem_Cancel.SimulateClick();
		// Each button answers with its action word and the user data given to SetFocus.
		Assert.Equal(new[] { "ok slot 10", "canceled slot 10" }, answers);
	}

	[Fact]
	public void ASkillItemShowsItsTipWhilePressed()
	{
		Login();
		UIHeroSkillItem item = mySingleton<MyUIManager>.Instance.CreateView<UIHeroSkillItem>("UI/UIHeroSkillItem");
		HeroInfo knight = Heroes.getHeroInfo(1);
		item.SetData(new UISkillItem { heroInfo = knight, skill_config = mySingleton<MySkillManager>.Instance.GetSkillConfig(1101), skill_data = knight.heroData.skills[1] });
		Assert.Equal("Charge", item.Name.text);
		Assert.Equal("Lv.1", item.Level.text);
		SkillTips tip = item.transform.Find("SkillTips").GetComponent<SkillTips>();
		Assert.False(tip.IsShow);
		// The tip shows only while pressed and hides on release.
		item.UIItem.SimulateDown();
		Assert.True(tip.gameObject.activeSelf);
		Assert.Equal("Strikes the front row. Level 1.", tip.SkillDesc.text);
		item.UIItem.SimulateUp();
		Assert.False(tip.gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
