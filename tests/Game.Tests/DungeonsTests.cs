/*
 * Exercises the dungeon map, the difficulty popup, chapter paging, the tutorial hand, and the
 * tower and monster tips. Tests that log in make their requests against GameServer and change
 * World under its lock. The difficulty theory skips login: it sets the player level and dungeon
 * state on MyDungeonManager and checks whether a tap gives a lock notice or the line-up. Start
 * fills an empty line-up with the first hero and taps start, and Chapter reads the page most
 * recently added to the container.
 */
using System;
using proto;
using UnityEngine;
using Xunit;

public class DungeonsTests : GameTest
{
	static MyLanguageManager Texts
	{
		get { return mySingleton<MyLanguageManager>.Instance; }
	}

	static UITextTint Tint
	{
		get { return mySingleton<MyUIManager>.Instance.UI_TextTint; }
	}

	// The newest chapter page; one that slides out stays below it until its tween ends.
	static UIDungeonChapter Chapter(UIDungeons dungeons)
	{
		Transform container = dungeons.Container.transform;
		return container.GetChild(container.childCount - 1).GetComponent<UIDungeonChapter>();
	}

	UIDungeons LoginToDungeons()
	{
		Login();
		// A current normal dungeon shows the dungeon states have arrived. Opening the map earlier
		// would draw it without them.
		RunUntil(() => mySingleton<MyDungeonManager>.Instance.GetDungeonCurrent(DungeonType.Normal) != null);
		return Open<UIDungeons>(UIConfig.ui_Dungeons);
	}

	static void Start(UIEmbattle embattle)
	{
		// An empty Heroes label is taken to mean no hero is lined up, so the first hero is tapped
		// before start.
		if (embattle.Heroes.text == "")
			((UIEmbattleHero)embattle.Content.Items[0]).UIItem.SimulateClick();
		embattle.StartButton.SimulateClick();
	}

	[Fact]
	public void EnteringADungeonSpendsAnAttemptOnTheServerAndPastTheAttemptsItIsRefused()
	{
		UIDungeons dungeons = LoginToDungeons();
		Chapter(dungeons).Map.Nodes[0].UIItem.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIDungeonNewDifficulty popup = (UIDungeonNewDifficulty)Layer.GetTop();
		// A fresh dungeon shows 10 of 10 attempts left.
		Assert.Equal(string.Format(Texts.GetSysText("dungeonentry_timesleft"), 10, 10), popup.Desc.text);

		UIDungeonNewDifficultyItem wolfDen = (UIDungeonNewDifficultyItem)popup.Content.Items[0];
		wolfDen.UIItem.SimulateClick();
		UnityPlayer.Frame(0.02f);
		Start((UIEmbattle)Layer.GetTop());
		string nineLeft = string.Format(Texts.GetSysText("dungeonentry_timesleft"), 9, 10);
		// The reply to the entry updates the text to 9 left, and the popup is back on top.
		RunUntil(() => popup.Desc.text == nineLeft);
		Assert.Equal(nineLeft, popup.Desc.text);
		Assert.Same(popup, Layer.GetTop());

		// Another session spends the rest of today's attempts: the server refuses the next entry.
		lock (World)
		{
			// The change is made on the server only. The client still shows 9 left and sends the
			// request, which is refused with NoTimesLeft and leaves the text unchanged.
			World.dungeons.Find(record => record.dungeon_id == 10201).times = 10;
		}
		wolfDen.UIItem.SimulateClick();
		UnityPlayer.Frame(0.02f);
		Start((UIEmbattle)Layer.GetTop());
		RunUntil(() => Tint.gameObject.activeSelf);
		Assert.Equal(Texts.GetServerNotice(GameServer.Result.NoTimesLeft), Tint.Text.text);
		Assert.Equal(nineLeft, popup.Desc.text);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Theory]
	[InlineData(40102, 0, 0, "dungeon_level_locked")]
	[InlineData(40101, 1, 0, "dungeon_time_locked")]
	[InlineData(40101, 1, 600, "embattle")]
	[InlineData(20102, 3, 0, "dungeon_times_locked")]
	public void ADifficultyChecksTheLevelTheCooldownAndTheAttemptsBeforeTheLineUp(int id, int times, int secondsAgo, string expected)
	{
		// The level is set directly, as no Login runs in this theory.
		mySingleton<PlayerInfo>.Instance.level = 12;
		MyDungeonManager manager = mySingleton<MyDungeonManager>.Instance;
		// With times 0 no state is recorded, which leaves the dungeon unplayed.
		if (times > 0)
			manager.SetDungeonState(id, times, ServerTime.Time - secondsAgo);
		DungeonInfo row = manager.GetDungeonInfo(id);
		UIDungeonNewDifficulty popup = (UIDungeonNewDifficulty)mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_DungeonNewDifficulty);
		popup.SetChapter(manager.GetChapter(row.chapter, row.type));
		UnityPlayer.Frame(0.02f);

		((UIDungeonNewDifficultyItem)popup.Content.Items[id % 100 - 1]).UIItem.SimulateClick();
		// The line-up is on top only in the "embattle" case. The notice shows only for "dungeon_"
		// keys and is formatted with the dungeon's level.
		Assert.Equal(expected == "embattle", Layer.GetTop() is UIEmbattle);
		Assert.Equal(expected.StartsWith("dungeon_"), Tint.gameObject.activeSelf);
		if (Tint.gameObject.activeSelf)
			Assert.Equal(string.Format(Texts.GetSysText(expected), row.lv), Tint.Text.text);
	}

	[Fact]
	public void ADifficultyCountsTheAttemptsOfEveryPlayedDifficultyOfItsChapter()
	{
		// Elite Forest, listed first, was played last: its 2 and Elite Camp's 1 spend the 3 attempts.
		mySingleton<MyDungeonManager>.Instance.SetDungeonState(20101, 2, ServerTime.Time - 100);
		// Called as a plain method, so both states sit in the same manager. Trace: 2 attempts on
		// 20101 plus 1 on 20102 make 3, the limit.
		ADifficultyChecksTheLevelTheCooldownAndTheAttemptsBeforeTheLineUp(20102, 1, 200, "dungeon_times_locked");
	}

	[Fact]
	public void TheNextChapterIsOfferedOnceTheLastDungeonOfAChapterHasAState()
	{
		lock (World)
		{
			// Cleared before Login so the client starts with no state: chapter 1 and no right
			// button.
			World.dungeons.Clear();
		}
		Login();
		UIDungeons dungeons = Open<UIDungeons>(UIConfig.ui_Dungeons);
		Assert.Equal(1, Chapter(dungeons).Chapter.Value.id);
		Assert.False(dungeons.RightButton.gameObject.activeSelf);

		lock (World)
		{
			// Pushed without a request, the state for 10103 must show the right button on its own.
			World.Push(new m_dungeon_state_toc { dungeons = { new p_dungeon_state { dungeon_id = 10103, times = 1, last_finish_time = ServerTime.Time } } });
		}
		RunUntil(() => dungeons.RightButton.gameObject.activeSelf);
		dungeons.RightButton.SimulateClick();
		Assert.Equal(2, Chapter(dungeons).Chapter.Value.id);
		Assert.True(dungeons.LeftButton.gameObject.activeSelf);

		// A swipe to the right goes back a chapter; a chapter above the player's level is refused.
		RunUntil(() => Chapter(dungeons).TweenCompleted);
		Input.SimulateTouchAt(Vector3.zero);
		dungeons.SwipeDetector.UIItem.SimulateDown();
		Input.SimulateTouchAt(new Vector3(100f, 0f, 0f));
		dungeons.SwipeDetector.UIItem.SimulateUp();
		Assert.Equal(1, Chapter(dungeons).Chapter.Value.id);
		RunUntil(() => Chapter(dungeons).TweenCompleted);
		// Level 3 is below the level 5 that chapter 2 asks for, so the page stays on chapter 1 and
		// the notice shows 5.
		mySingleton<PlayerInfo>.Instance.level = 3;
		dungeons.RightButton.SimulateClick();
		Assert.Equal(1, Chapter(dungeons).Chapter.Value.id);
		Assert.Equal(string.Format(Texts.GetSysText("dungeonchapter_levelmsg"), 5), Tint.Text.text);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheTutorialHandPointsAtTheEliteTabThenAtTheQueriedDungeonOfTheSummonTutorial()
	{
		UIDungeons dungeons = LoginToDungeons();
		UnityPlayer.Frame(0.02f);
		tk2dUIItem elite = dungeons.TabButton.ToggleBtns[1].uiItem;
		UIQueryDungeonsHand hand = Chapter(dungeons).Map.Hand;
		Assert.True(hand.gameObject.activeSelf);
		// The hand sits on the elite tab, index 1, and tapping it stores tutorial_3 as 1.
		Assert.Equal(elite.transform.position, hand.transform.position);
		elite.SimulateClick();
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_3"));
		Assert.True(mySingleton<MyTutorialManager>.Instance.IsTutoring());

		// Dungeon 10102 of the summon tutorial is not on the elite map; the tutorial looks again later.
		UnityPlayer.Frame(0.02f);
		Assert.False(Chapter(dungeons).Map.Hand.gameObject.activeSelf);
		Query(dungeons, 10102);
		// One 10 s frame lets the tutorial's later look run, and the next frame applies it: the
		// normal tab, an arrow 60 above Goblin Camp, and the hand on the node.
		UnityPlayer.Frame(10f);
		UnityPlayer.Frame(0.02f);
		UIDungeonChapterMap map = Chapter(dungeons).Map;
		UIDungeonChapterNode_Base goblinCamp = map.Nodes[1];
		Assert.Equal(0, dungeons.TabButton.SelectedIndex);
		Assert.True(map.Arrow.activeSelf);
		Assert.Equal(goblinCamp.transform.localPosition + new Vector3(0f, 60f, 0f), map.Arrow.transform.localPosition);
		Assert.True(map.Hand.gameObject.activeSelf);
		Assert.Equal(goblinCamp.transform.position, map.Hand.transform.position);

		goblinCamp.UIItem.SimulateClick();
		// Tapping the queried node stores tutorial_4, and the hand hides on the next frame.
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_4"));
		UnityPlayer.Frame(0.02f);
		Assert.False(map.Hand.gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	static void Query(UIDungeons dungeons, int id)
	{
		DungeonInfo row = mySingleton<MyDungeonManager>.Instance.GetDungeonInfo(id);
		// Walks the chapter's linked list of nodes and sets the query on each node whose config id
		// matches.
		for (var node = mySingleton<MyDungeonManager>.Instance.GetChapter(row.chapter, row.type).Value.First; node != null; node = node.Next)
			if (node.Value.dungeonConfig.id == id)
				dungeons.SetQuery(node.Value);
	}

	[Fact]
	public void TowerEnemyTipsOfferTheFightAtTheCurrentStageAndItsLineUpEntersItOnTheServer()
	{
		Login();
		MyTowerManager tower = mySingleton<MyTowerManager>.Instance;
		// Stage 0 is made the current stage, which decides whether the fight button shows.
		tower.StageIndex = 0;
		tower.StageState = (int)MyTowerManager.StageStates.Current;
		TowerEnemyTips tips = UIFactory.Instance.CreateTipInstance<TowerEnemyTips>(TipsType.Floating);
		TowerTeam team = new TowerTeam { avatar = 1003, nick = "Warden", level = 14 };
		team.hero_list.Add(new p_hero { id = 7, hero_tid = 1003 });
		tips.SetData(new TowerStageInfo { config = new TowerStageConfig { id = 2 }, index = 1, team = team });
		Assert.False(tips.ButtonFight.gameObject.activeSelf);
		// Stage index 1 is not current, so no fight button. Index 0 shows it, with one hero row
		// for the team's single hero.
		tips.SetData(new TowerStageInfo { config = new TowerStageConfig { id = 1 }, index = 0, team = team });
		tips.Show();
		Assert.True(tips.ButtonFight.gameObject.activeSelf);
		Assert.Single(tips.Heroes.Items);

		// Fight hides the tips and opens the line-up. Once it starts, the server's tower_entered
		// count must reach 1.
		tips.ButtonFight.SimulateClick();
		Assert.False(tips.IsShow);
		Start((UIEmbattle)Layer.GetTop());
		RunUntil(() => { lock (World) return World.tower_entered == 1; });
		lock (World)
		{
			Assert.Equal(1, World.tower_entered);
		}
	}

	[Fact]
	public void MonsterTipsSizeTheirBacksToTheWrappedDescription()
	{
		MonsterTips tips = UIFactory.Instance.CreateTipInstance<MonsterTips>(TipsType.Docked);
		tips.SetData(new MonsterTipData { color = HeroColor.Purple, icon = 1003, name = "Goblin", level = 5, desc = "Small.", boss = false });
		tips.Show();
		// The height of the back with a one-line description is the baseline.
		float oneLine = tips.Back.dimensions.y;
		Assert.False(tips.TextBoss.gameObject.activeSelf);
		tips.Hide();

		tips.SetData(new MonsterTipData { color = HeroColor.Purple, icon = 1003, name = "Goblin King", level = 9, desc = "Leads the goblins of the camp and calls them back when they flee from a fight.", boss = true });
		tips.Show();
		// The long description wraps, so the back grows. The container's local y equals the back's
		// height, and the boss label shows.
		Assert.True(tips.Back.dimensions.y > oneLine);
		Assert.Equal(tips.Back.dimensions.y, tips.Container.transform.localPosition.y);
		Assert.True(tips.TextBoss.gameObject.activeSelf);
	}
}
