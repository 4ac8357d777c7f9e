/*
 * Checks the rank and arena screens against the server state in World: the rank tabs and the
 * player's own lines, a swipe that changes tab, shared ranks for equal values, the gold price of
 * each arena reset, and challenges whose outcome and rank swap show both in the client and in
 * World. Each test triggers requests by simulated taps, waits with RunUntil for the replies, and
 * ends by checking that nothing threw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests : GameTest
{
	static List<UIRankItem> Rows(UIRankInfo info)
	{
		return info.Top20Ranks.Items.Cast<UIRankItem>().ToList();
	}

	static UIRankInfo OpenRankInfo()
	{
		UIRankInfo info = Open<UIRankInfo>(UIConfig.ui_RankInfo);
		RunUntil(() => info.Top20Ranks.Items.Count > 0);
		return info;
	}

	/// <summary>
	/// Waits for rows and for the player's own line to read ownText: rows alone could still be the
	/// previous tab's, while the own line tells the tabs apart.
	/// </summary>
	static void SelectTab(UIRankInfo info, int index, string ownText)
	{
		info.ButtonMove.ToggleBtns[index].uiItem.SimulateClick();
		RunUntil(() => info.Top20Ranks.Items.Count > 0 && info.MyText.text == ownText);
	}

	[Fact]
	public void RankInfoShowsTheServersRowsAndTheOwnRankOfEachTabASwipeSelects()
	{
		Login();
		UIRankInfo info = OpenRankInfo();
		Assert.Equal("12 wins / 20 fights", info.MyText.text);
		Assert.Equal("My rank: 7", info.Rank.text);
		Assert.Equal(new[] { "Aldric", "48" }, new[] { Rows(info)[0].TextName.text, Rows(info)[0].TextValue.text });

		// A leftward swipe on the centred first tab selects the power tab.
		Input.SimulateTouchAt(Vector3.zero);
		// The touch is placed before the press and moved 200 units left before the release, so the
		// press and release span a leftward drag.
		info.MySwipe.UIItem.SimulateDown();
		Input.SimulateTouchAt(new Vector3(-200, 0, 0));
		info.MySwipe.UIItem.SimulateUp();
		RunUntil(() => info.MyText.text.StartsWith("Power"));
		Assert.Equal(1, info.ButtonMove.SelectedIndex);
		Assert.Equal("Power 4474", info.MyText.text);
		Assert.Equal("My rank: 4", info.Rank.text);
		Assert.Equal(new[] { "Aldric", "7900" }, new[] { Rows(info)[0].TextName.text, Rows(info)[0].TextValue.text });
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void RanksFollowTheValueDescendingEqualValuesShareARankAndThePlayerIsRankedAmongThem()
	{
		Login();
		UIRankInfo info = OpenRankInfo();

		// Four players of level 12, the player among them, share rank 6; the next level is rank 10.
		SelectTab(info, 2, "Level 12");
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 6, 6, 6, 10, 11 }, Rows(info).Select(row => int.Parse(row.TextRank.text)));
		Assert.Equal("6", Rows(info).Single(row => row.TextName.text == "Traveler").TextRank.text);
		Assert.Equal("My rank: 6", info.Rank.text);

		SelectTab(info, 3, "Stars 9");
		// Equal values share the rank of the first of them, and the next rank skips by their
		// count: the two 9s at positions 3 and 4 both rank 3, so the 8 ranks 5.
		Assert.Equal(new[] { 14, 11, 9, 9, 8, 7, 6, 5, 4, 3, 3 }, Rows(info).Select(row => int.Parse(row.TextValue.text)));
		Assert.Equal(new[] { 1, 2, 3, 3, 5, 6, 7, 8, 9, 10, 10 }, Rows(info).Select(row => int.Parse(row.TextRank.text)));

		// The player first: the medal shows instead of the rank text.
		lock (World)
		{
			World.player.level = 30;
		}
		SelectTab(info, 2, "Level 30");
		Assert.Equal("Traveler", Rows(info)[0].TextName.text);
		Assert.True(info.TextRank.gameObject.activeSelf);
		Assert.False(info.Rank.gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void ArenaResetsCostTheirCountersPriceAndWithoutTheGoldAreRefused()
	{
		Login();
		UIArena arena = Open<UIArena>(UIConfig.ui_Arena);
		RunUntil(() => arena.TextRank.text == "7");
		PlayerInfo player = mySingleton<PlayerInfo>.Instance;

		// Cooldown resets cost 10, 20, 50; attempt resets 50, 100, 200, then 200 again.
		foreach (int gold in new[] { 490, 470 })
		{
			// Gold starts at 500 here: the two cooldown resets leave 490, then 470.
			arena.ButtonTimeReset.SimulateClick();
			RunUntil(() => player.gold == gold);
		}
		// The attempt resets then take 470 to 420, 320 and 120.
		foreach (int gold in new[] { 420, 320, 120 })
		{
			arena.ButtonTimesReset.SimulateClick();
			RunUntil(() => player.gold == gold);
		}
		Assert.Equal(120, player.gold);

		// The fourth attempt reset costs 200 against 120 gold, so the server refuses it and the
		// notice shows.
		arena.ButtonTimesReset.SimulateClick();
		TextMesh tint = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		RunUntil(() => tint.gameObject.activeInHierarchy && tint.text == "Not enough gold.");
		Assert.Equal("Not enough gold.", tint.text);
		// The third cooldown reset costs 50: 120 - 50 = 70.
		arena.ButtonTimeReset.SimulateClick();
		RunUntil(() => player.gold == 70);
		Assert.Equal(70, player.gold);
		// A rank list that arrives while the arena, not the rank screen, is on top changes nothing.
		arena.TextRank.text = "";
		mySingleton<MyNetManager>.Instance.arenaController.GetRanklist();
		mySingleton<MyNetManager>.Instance.arenaController.GetArenaInfo();
		RunUntil(() => arena.TextRank.text == "7");
		lock (World)
		{
			// Three attempt resets were taken; the refused fourth left both the count and the gold
			// on the server unchanged.
			Assert.Equal(3, World.arena.times_resets);
			Assert.Equal(70, World.player.gold);
		}
		Assert.Equal(0, UnityPlayer.Errors);
	}

	/// <summary>
	/// Rival 20006 loses to the player's line-up, so the player takes rank 6; rival 20002 wins, and
	/// the player stays at 7.
	/// </summary>
	[Theory]
	[InlineData(20006, true, 6)]
	[InlineData(20002, false, 7)]
	public void AChallengeIsWonByTheStrongerLineUpAndTheWinTakesTheBetterRank(int rivalId, bool won, int rank)
	{
		Login();
		UIArena arena = Open<UIArena>(UIConfig.ui_Arena);
		RunUntil(() => arena.TextRank.text == "7");

		UIPeakArenaRank ranks = Open<UIPeakArenaRank>(UIConfig.ui_PeakArenaRank);
		RunUntil(() => ranks.LeftRanks.Items.Count > 0);
		// The rival's row may sit in the fixed rows, the top 10 or the rest, so all three are
		// searched.
		UIPeakArenaRankItem row = ranks.StaticRanks.Concat(ranks.Top10Ranks.Items.Concat(ranks.LeftRanks.Items).Cast<UIPeakArenaRankItem>()).First(item => item.RankData.data.player_id == rivalId);
		row.ChallengeUIItem.SimulateClick();
		UnityPlayer.Frame(0.02f);
		// The challenge line-up is formation 2: heroes 1, 2 and 3.
		((UIEmbattle)Layer.GetTop()).StartButton.SimulateClick();
		RunUntil(() => Layer.GetTop().Name == UIConfig.ui_BattleSucc || Layer.GetTop().Name == UIConfig.ui_BattleFailed);

		Assert.Equal(MyBattleManager.BATTLE_LEVEL, Application.loadedLevel);
		Assert.Equal(won, Layer.GetTop() is UIBattleSucc);
		Assert.Equal(rank, mySingleton<MyArenaManager>.Instance.Rank);
		Assert.Equal(4, mySingleton<MyArenaManager>.Instance.TimesLeft);
		lock (World)
		{
			// On a win the two swap and the rival drops to the player's old 7; on a loss the rival
			// keeps rank 2.
			Assert.Equal(won ? 7 : 2, World.others.Find(other => other.id == rivalId).rank);
		}

		// The new record leads the list; its replay plays the recorded line-ups.
		Layer.GetTop().Close();
		UIArenaRecord records = Open<UIArenaRecord>(UIConfig.ui_ArenaRecord);
		RunUntil(() => records.Records.Items.Count == 3);
		UIArenaRecordItem record = (UIArenaRecordItem)records.Records.Items[0];
		// For the win over rival 20006 this reads "Traveler -> " then the rival's nick and ": 1
		// 7->6"; a loss gives 0 and 7->7.
		Assert.Equal(string.Format("Traveler -> {0}: {1} 7->{2}", row.RankData.data.nick, won ? 1 : 0, rank), record.Text.text);
		record.ButtonReplay.SimulateClick();
		RunUntil(() => mySingleton<MyBattleManager>.Instance.battleType == BattleType.ArenaRecord);
		Assert.Equal(new[] { 1, 2, 3 }, mySingleton<MyBattleManager>.Instance.ArenaRecordList.Select(hero => hero.id));
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
