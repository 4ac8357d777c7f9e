/*
 * Covers the peak arena: editing and reordering the defence, the target list, challenges and their
 * refusals, paid resets, the award and the rank list. Most tests start with OpenPeakArena, which
 * logs in and waits until the rank reads 6, the player's starting rank. Embattle drives the
 * line-up editor that sits on top of the layer stack. Challenge and SetPeak skip the screens and
 * call the arena controller directly; SetPeak first changes World.peak under its lock, then
 * refetches the arena info so the screen follows. Peak reads the client's arena manager for counts
 * and rank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using proto;
using UnityEngine;
using Xunit;

public class PeakArenaTests : GameTest
{
	static MyPeakArenaManager Peak
	{
		get { return mySingleton<MyPeakArenaManager>.Instance; }
	}

	UIPeakArena OpenPeakArena()
	{
		Login();
		UIPeakArena arena = Open<UIPeakArena>(UIConfig.ui_PeakArena);
		// Waiting for the rank text proves the arena info reply was applied before any field is
		// read.
		RunUntil(() => arena.TextRank.text == "6");
		return arena;
	}

	static string Names(GridLayout grid)
	{
		// Only slots holding a hero count; names are joined with single spaces in grid order, so
		// the string checks both membership and order.
		return string.Join(" ", grid.Items.Cast<UIEmbattleHero>().Where(item => item.HeroInfo != null).Select(item => item.Name.text));
	}

	/// <summary>
	/// Puts the heroes in the line-up editor's line-ups, one tab after the other, and confirms.
	/// </summary>
	static void Embattle(bool start, params int[][] lineUps)
	{
		// The editor must already be the top layer, opened by the click the caller made.
		UIPeakArenaEmbattle editor = (UIPeakArenaEmbattle)Layer.GetTop();
		for (int i = 0; i < lineUps.Length; i++)
		{
			// Tab 0 is current on entry; each later line-up first moves to the next tab.
			if (i > 0)
				editor.NextButton.SimulateClick();
			// Short frames let the tab switch and each selection apply before the next clicks.
			UnityPlayer.Frame(0.02f);
			foreach (int id in lineUps[i])
				editor.Content.Items.Cast<UIEmbattleHero>().First(item => item.HeroInfo.id == id).UIItem.SimulateClick();
			UnityPlayer.Frame(0.02f);
		}
		(start ? editor.StartButton : editor.OKButton).SimulateClick();
	}

	static void Challenge(int rivalId, params int[][] lineUps)
	{
		// Built by hand with one formation per array, so line-ups the editor would not allow, such
		// as a hero used twice, can be sent.
		m_peak_arena_challenge_tos request = new m_peak_arena_challenge_tos { player_id = rivalId };
		foreach (int[] lineUp in lineUps)
			request.formation_list.Add(new t_peak_arena_formation_hero_id { hero_id = new List<int>(lineUp) });
		mySingleton<MyNetManager>.Instance.peakArenaController.Challenge(request);
	}

	static void ExpectTint(string text)
	{
		TextMesh tint = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		// Requires a visible tint with this exact text; a tint still showing an earlier message
		// does not satisfy the wait.
		RunUntil(() => tint.gameObject.activeInHierarchy && tint.text == text);
		Assert.Equal(text, tint.text);
	}

	void SetPeak(Action<GameServer.PeakArenaState> change, Func<bool> shown)
	{
		lock (World)
		{
			change(World.peak);
		}
		// GetInfo asks for the arena info again; shown tells when the screen reflects the change.
		mySingleton<MyNetManager>.Instance.peakArenaController.GetInfo();
		RunUntil(shown);
	}

	static int Now
	{
		// Unix seconds, the same scale as the world's last_challenge_time; setting that field to
		// Now starts a cooldown.
		get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	[Fact]
	public void TheDefenceIsEditedAndReorderedAndAChallengeOfATargetEntersTheBattle()
	{
		UIPeakArena arena = OpenPeakArena();
		Assert.Equal("5/5", arena.TimesLeft.text);
		Assert.Equal("Frost Mage Ardent Knight", Names(arena.Defenders[0]));

		arena.ButtonChangeDefender.SimulateClick();
		// Heroes 1 and 2 in the first line-up, 3 in the second, 4 in the third; false confirms
		// with OK instead of starting a battle.
		Embattle(false, new[] { 1, 2 }, new[] { 3 }, new[] { 4 });
		RunUntil(() => Names(arena.Defenders[2]) == "Stone Guard");
		Assert.Equal(new[] { "Frost Mage Ardent Knight", "Swift Archer", "Stone Guard" }, arena.Defenders.Select(Names));

		// The first line-up moves down: the state shows the order the server stored.
		arena.ToggleSwitch.IsOn = true;
		arena.SwitchButtonsDown[0].SimulateClick();
		RunUntil(() => Names(arena.Defenders[0]) == "Swift Archer");
		Assert.Equal(new[] { "Swift Archer", "Frost Mage Ardent Knight", "Stone Guard" }, arena.Defenders.Select(Names));
		lock (World)
		{
			// On the server, defence slot 1 now holds hero 3, the former second line-up.
			Assert.Equal(new[] { 3 }, World.formations.Find(formation => formation.type == (int)BattleType.PeakArena_Defend_1).heroid);
		}

		arena.ButtonChallenge.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIPeakArenaChallenge popup = (UIPeakArenaChallenge)Layer.GetTop();
		// Waits for all three targets and their data, since the items can exist before the data is
		// filled.
		RunUntil(() => popup.ChallengeTargets.Items.Count == 3 && ((UIPeakArenaTargetItem)popup.ChallengeTargets.Items[0]).Data != null);
		// Targets are ranked above the player.
		Assert.All(popup.ChallengeTargets.Items, item => Assert.True(((UIPeakArenaTargetItem)item).Data.proto_data.rank < 6));
		// At rank 4 the three above are the targets.
		lock (World)
		{
			World.peak.rank = 4;
			// Rival 20005 goes to rank 6, below the player's new rank 4, so it cannot be a target.
			World.others.Find(other => other.id == 20005).peak_rank = 6;
		}
		popup.ButtonChangeTargets.SimulateClick();
		// Ranks are sorted so the order of the grid items does not matter.
		Func<int[]> ranks = () => popup.ChallengeTargets.Items.Select(item => ((UIPeakArenaTargetItem)item).Data.proto_data.rank).OrderBy(rank => rank).ToArray();
		RunUntil(() => ranks().SequenceEqual(new[] { 1, 2, 3 }));
		Assert.Equal(new[] { 1, 2, 3 }, ranks());
		((UIPeakArenaTargetItem)popup.ChallengeTargets.Items[0]).ButtonChallenge.SimulateClick();
		UnityPlayer.Frame(0.02f);
		// True presses Start, which sends the challenge with these three line-ups.
		Embattle(true, new[] { 1 }, new[] { 2 }, new[] { 3, 4 });
		// Entering the battle level and attempts dropping from 5 to 4 together mark an accepted
		// challenge.
		RunUntil(() => Application.loadedLevel == MyBattleManager.BATTLE_LEVEL && Peak.TimesLeft == 4);

		Assert.Equal(MyBattleManager.BATTLE_LEVEL, Application.loadedLevel);
		Assert.Equal(4, Peak.TimesLeft);
		Assert.Equal(3, Peak.formation_list.Count);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Theory]
	[InlineData(20004, "Dara", true, 5, 6)]
	[InlineData(20002, "Brenna", false, 6, 1)]
	public void TwoOfThreeRoundsByBattleForceWinAndAWinTakesTheBetterRank(int rivalId, string rival, bool won, int rank, int rivalRank)
	{
		OpenPeakArena();
		lock (World)
		{
			// Making the rival the only target lets the challenge pass the target check.
			World.peak.targets = new List<int> { rivalId };
		}
		Challenge(rivalId, new[] { 1 }, new[] { 2 }, new[] { 3, 4 });
		// Both rows spend an attempt, won or lost: first row, win against 20004, player 6 to 5 and
		// rival to 6; second row, loss against 20002, player stays 6 and rival stays 1.
		RunUntil(() => Peak.TimesLeft == 4);
		Assert.Equal(rank, Peak.Rank);
		lock (World)
		{
			Assert.Equal(rivalRank, World.others.Find(other => other.id == rivalId).peak_rank);
		}
		// A rank that changes hands is told to every player.
		RunUntil(() => !won || mySingleton<MyUIManager>.Instance.UI_SystemNotice != null);
		UISystemNotice notice = (UISystemNotice)mySingleton<MyUIManager>.Instance.UI_SystemNotice;
		Assert.Equal(won ? "Traveler took rank 5 in the peak arena!" : null, notice != null ? notice.Content.text : null);

		// The new record leads the player's records; the one between two others is not among them.
		UIPeakArenaRecord records = Open<UIPeakArenaRecord>(UIConfig.ui_PeakArenaRecord);
		// The list holds four records once loaded; the new one is at index 0.
		RunUntil(() => records.Content.Items.Count == 4);
		UIPeakArenaRecordItem record = (UIPeakArenaRecordItem)records.Content.Items[0];
		Assert.Equal(rival, record.TextName.text);
		Assert.Equal(won, record.ResultWin.activeSelf);
		Assert.Equal(won, record.TextRankChange.gameObject.activeSelf && record.RankUp.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void AChallengeIsRefusedOffTheTargetsOnCooldownWithoutAttemptsAndWithAHeroTwice()
	{
		UIPeakArena arena = OpenPeakArena();
		// A cooldown starting now shows the timer, hides the challenge button and prices its reset
		// at 10.
		SetPeak(peak => { peak.targets = new List<int> { 20004 }; peak.last_challenge_time = Now; }, () => arena.TimeLeft.activeSelf);
		Assert.False(arena.ButtonChallenge.gameObject.activeSelf);
		Assert.Equal("10", arena.Cost.text);
		Challenge(20004, new[] { 1 }, new[] { 2 }, new[] { 3 });
		ExpectTint("Still cooling down.");
		// 20001 is refused as a non-target even during the cooldown, so the target check comes
		// before the cooldown one.
		Challenge(20001, new[] { 1 }, new[] { 2 }, new[] { 3 });
		ExpectTint("That player is not one of your targets.");

		// Five attempts used shows the no-attempts timer, with its reset priced at 50.
		SetPeak(peak => { peak.last_challenge_time = 0; peak.times = 5; }, () => arena.TimeLeft_Notimes.activeSelf);
		Assert.Equal("50", arena.Cost_Notimes.text);
		Challenge(20004, new[] { 1 }, new[] { 2 }, new[] { 3 });
		ExpectTint("No attempts left today.");

		SetPeak(peak => peak.times = 0, () => arena.ButtonChallenge.gameObject.activeSelf);
		// Hero 1 appears in two line-ups.
		Challenge(20004, new[] { 1 }, new[] { 2 }, new[] { 1 });
		ExpectTint("That line-up cannot be used.");
		lock (World)
		{
			// Refused challenges spend no attempt.
			Assert.Equal(0, World.peak.times);
		}
		Assert.Equal(0, UnityPlayer.Errors);
	}

	/// <summary>
	/// Shows the cooldown (or, for attempts, no attempts left) and confirms the reset that the screen offers.
	/// </summary>
	void Reset(UIPeakArena arena, bool attempts, int cost)
	{
		// Attempts are used up by setting times to 5; a cooldown by setting last_challenge_time to
		// Now. The shown element tells which state the screen reached.
		SetPeak(peak => { if (attempts) peak.times = 5; else peak.last_challenge_time = Now; }, () => (attempts ? arena.TimeLeft_Notimes : arena.TimeLeft).activeSelf);
		(attempts ? arena.ButtonTimesReset : arena.ButtonTimeReset).SimulateClick();
		UIMessageBox box = (UIMessageBox)Layer.GetTop();
		// The box text carries the cost the screen asks for, checked against the expected price.
		Assert.Equal(string.Format(attempts ? "Spend {0} gold to reset the challenges?" : "Spend {0} gold to end the cooldown?", cost), box.Text.text);
		box.ButtonOK.SimulateClick();
	}

	[Fact]
	public void ResetsCostTheirCountersPriceAndWithoutTheGoldAreRefused()
	{
		UIPeakArena arena = OpenPeakArena();
		PlayerInfo player = mySingleton<PlayerInfo>.Instance;

		// Cooldown resets cost 10, 20, 50, then 50 again; attempt resets 50, 100, 200.
		foreach (int[] reset in new[] { new[] { 0, 10, 490 }, new[] { 0, 20, 470 }, new[] { 1, 50, 420 }, new[] { 1, 100, 320 }, new[] { 0, 50, 270 }, new[] { 1, 200, 70 }, new[] { 0, 50, 20 } })
		{
			Reset(arena, reset[0] == 1, reset[1]);
			RunUntil(() => player.gold == reset[2]);
			Assert.Equal(reset[2], player.gold);
		}

		// The fifth cooldown reset costs 50 with only 20 gold, so it is refused and the cooldown
		// stays.
		Reset(arena, false, 50);
		ExpectTint("Not enough gold.");
		RunUntil(() => arena.TimeLeft.activeSelf);
		Assert.True(arena.TimeLeft.activeSelf);
		Assert.Equal(20, player.gold);
		lock (World)
		{
			// Only the paid resets are counted: 4 cooldown resets and 3 attempt resets, and the
			// world's gold matches the client's 20.
			Assert.Equal(4, World.peak.time_resets);
			Assert.Equal(3, World.peak.times_resets);
			Assert.Equal(20, World.player.gold);
		}
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheAwardPaysTheScoreOnce()
	{
		UIPeakArena arena = OpenPeakArena();
		// 300 is waiting; claiming turns the starting 20000 coin into 20300 and the total to 0.
		Assert.Equal("300", arena.TotalAwards.text);
		arena.ButtonGetAward.SimulateClick();
		RunUntil(() => arena.TotalAwards.text == "0");
		Assert.Equal(20300, mySingleton<PlayerInfo>.Instance.coin);

		arena.ButtonGetAward.SimulateClick();
		// A second claim is refused and pays nothing.
		ExpectTint("Nothing to claim yet.");
		Assert.Equal(20300, mySingleton<PlayerInfo>.Instance.coin);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheRankListHoldsThePlayerAmongTheOthersAndATipShowsTheThreeLineUps()
	{
		OpenPeakArena();
		UIPeakArenaRank ranks = Open<UIPeakArenaRank>(UIConfig.ui_PeakArenaRank);
		RunUntil(() => ranks.LeftRanks.Items.Count > 0);
		// Static rows, the top ten and the rest in order must give ranks 1 to 11 with no gap;
		// rows[5] is rank 6, the player.
		List<UIPeakArenaRankItem> rows = ranks.StaticRanks.Concat(ranks.Top10Ranks.Items.Concat(ranks.LeftRanks.Items).Cast<UIPeakArenaRankItem>()).ToList();
		Assert.Equal(Enumerable.Range(1, 11), rows.Select(row => row.RankData.data.rank));
		Assert.Equal("Traveler", rows[5].TextName.text);

		rows[0].UIItem.SimulateClick();
		PeakArenaPlayerTips tip = null;
		// tip is assigned inside the wait so the found component is kept.
		RunUntil(() => (tip = ranks.GetComponentInChildren<PeakArenaPlayerTips>()) != null);
		Assert.Equal("Brenna", tip.TextName.text);
		Assert.Equal(new[] { "Storm Lord", "Frost Mage", "Dawn Priest" }, new[] { tip.Heroes1, tip.Heroes2, tip.Heroes3 }.Select(grid => ((UIHeroBaseItem)grid.Items[0]).Name.text));

		// Asking for player 1, who has no entry in the world, yields the notice.
		mySingleton<MyNetManager>.Instance.peakArenaController.GetPlayerInfo(1);
		ExpectTint("No such player.");
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
