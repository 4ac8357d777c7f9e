/*
 * Drives the activity screens (to-do list, daily login gift, destiny awards, growth fund, maze
 * chests) through simulated taps and frames, then checks both what the views show and the World
 * state. Each test logs in, opens or builds a view, waits with RunUntil for the reply to reach the
 * UI, and then asserts. Refusals are checked by comparing the notice shown on screen with the text
 * MyLanguageManager holds for the expected GameServer.Result. Every test ends by asserting that
 * UnityPlayer.Errors is zero, so no message or coroutine threw along the way.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ActivitiesTests : GameTest
{
	static UITextTint Tint
	{
		get { return mySingleton<MyUIManager>.Instance.UI_TextTint; }
	}

	static ActivityController Activities
	{
		get { return mySingleton<MyNetManager>.Instance.activitycontroller; }
	}

	// Waits for the notice of a refused request and hides it for the next one.
	static string Notice(Action send)
	{
		// Hiding the notice first matters: a notice left showing by the previous refusal would
		// satisfy the wait at once, and its old text would be returned.
		Tint.gameObject.SetActive(false);
		send();
		RunUntil(() => Tint.gameObject.activeSelf);
		// Null comes back if RunUntil returns with the notice still hidden, so the comparing
		// Assert.Equal fails instead of reading a stale text.
		return Tint.gameObject.activeSelf ? Tint.Text.text : null;
	}

	/// <summary>
	/// The text held for a server result code, compared with what the other overload read off the
	/// screen.
	/// </summary>
	static string Notice(int result)
	{
		return mySingleton<MyLanguageManager>.Instance.GetServerNotice(result);
	}

	/// <summary>
	/// Sums num over every goods entry of the type, so separate stacks add up; a type not held
	/// gives 0.
	/// </summary>
	int Bag(int typeId)
	{
		lock (World)
		{
			return World.goods.FindAll(item => item.type_id == typeId).ConvertAll(item => item.num).Sum();
		}
	}

	/// <summary>
	/// Loads the prefab at "UI/" + name and activates it, for the views these tests drive without
	/// Open.
	/// </summary>
	static T View<T>(string name) where T : Component
	{
		T view = mySingleton<MyUIManager>.Instance.CreateView<T>("UI/" + name);
		view.gameObject.SetActive(true);
		return view;
	}

	[Fact]
	public void AClaimedTaskBringsItsPointsBarAndExpFromTheServerAndThenTheMilestone()
	{
		Login();
		// The monthly card ended five hours ago: within three days its task still offers the renewal.
		mySingleton<PlayerInfo>.Instance.month_card_end_time = ServerTime.Time - 5 * 3600;
		UIToDoList todolist = Open<UIToDoList>(UIConfig.ui_ToDoList);
		RunUntil(() => todolist.TotalScore.text == "30");
		UITodolistItem monthly = (UITodolistItem)todolist.Content.Items.Find(item => ((UITodolistItem)item).Data.config.id == 10);
		Assert.True(monthly.ButtonItem.gameObject.activeSelf);
		UITodolistItem dungeonRun = (UITodolistItem)todolist.Content.Items[0];
		Assert.Equal("Dungeon Run", dungeonRun.TaskName.text);
		Assert.False(todolist.AwardBtn.gameObject.activeSelf);

		// The claim takes the score from 30 to 40, so this task is worth 10 points.
		dungeonRun.UIItem.SimulateClick();
		RunUntil(() => todolist.TotalScore.text == "40");
		Assert.Equal("40", todolist.TotalScore.text);
		// Milestone 1 (20 points) is full, milestone 2 (40) is reached: 0.2 + 0.18.
		Assert.Equal(0.38f, todolist.ProBar.Value, 3);
		Assert.True(todolist.AwardBtn.gameObject.activeSelf);
		UITodolistItem claimed = (UITodolistItem)todolist.Content.Items.Find(item => ((UITodolistItem)item).Data.config.id == 1);
		Assert.Equal(2, claimed.Data.data.state);
		Assert.True(claimed.Back_Uncompleted.gameObject.activeSelf);
		// 60 exp fill level 12.
		Assert.Equal(13, mySingleton<PlayerInfo>.Instance.level);
		Assert.IsType<UILevelUp>(Layer.GetTop());
		lock (World)
		{
			Assert.Equal(2, World.daily_tasks.Find(task => task.activity_id == 1).state);
			Assert.Equal(25000, World.player.coin);
		}

		// The count before the milestone claim, whose award adds 5 of item 10011.
		int drinks = Bag(10011);
		todolist.AwardBtn.SimulateClick();
		RunUntil(() => !todolist.AwardBtn.gameObject.activeSelf);
		Assert.False(todolist.AwardBtn.gameObject.activeSelf);
		Assert.True(todolist.Goods[1].Mask.activeSelf);
		Assert.False(todolist.Goods[2].Mask.activeSelf);
		Assert.Equal(drinks + 5, Bag(10011));

		// An unfinished task and a milestone not yet reached are refused.
		Assert.Equal(Notice(GameServer.Result.NothingToClaim), Notice(() => mySingleton<MyNetManager>.Instance.todolistController.Finish(2)));
		Assert.Equal(Notice(GameServer.Result.NothingToClaim), Notice(() => mySingleton<MyNetManager>.Instance.todolistController.GetActivityAward()));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TodaysGiftIsClaimedOnceAndAPastOrFutureDayIsRefused()
	{
		Login();
		UIDayLogin dayLogin = Open<UIDayLogin>(UIConfig.ui_DayLogin);
		// Tab 2, today's, being selected shows that the login data has arrived.
		RunUntil(() => dayLogin.TabBtn.SelectedIndex == 2);
		Assert.Equal("180/180", dayLogin.Gold.text);
		Assert.Equal("Claim", dayLogin.PayText.text);
		// Tab 1, a past day, is disabled; tab 3, a future day, is hidden.
		Assert.False(dayLogin.TabBtn.ToggleBtns[1].enabled);
		Assert.False(dayLogin.TabBtn.ToggleBtns[3].gameObject.activeSelf);
		Assert.False(dayLogin.GoodsList.Tips.gameObject.activeSelf);

		// The day's equipment shows its lines in the tip.
		UIDayLoginGoodsItem blade = (UIDayLoginGoodsItem)dayLogin.GoodsList.Goods.Items[1];
		blade.UIItem.SimulateClick();
		Assert.Equal("Knight Blade", dayLogin.GoodsList.Tips.TextName.text);
		Assert.StartsWith("Attack+60", dayLogin.GoodsList.Tips.TextDesc.text);

		int blades = Bag(30003);
		dayLogin.PayBtn.SimulateClick();
		RunUntil(() => !dayLogin.PayBtn.gameObject.activeSelf);
		UIAwardPanel award = (UIAwardPanel)Layer.GetTop();
		Assert.Equal(2, award.Goods.Items.Count);
		Assert.False(dayLogin.PayBtn.gameObject.activeSelf);
		Assert.Equal(blades + 1, Bag(30003));

		// Gift ids run one above the tab index: tab 2 is day 3, already claimed now, while day 2
		// is past and day 4 is still to come.
		Assert.Equal(Notice(GameServer.Result.AlreadyClaimed), Notice(() => Activities.GetDayLoginGift(3)));
		Assert.Equal(Notice(GameServer.Result.NothingToClaim), Notice(() => Activities.GetDayLoginGift(2)));
		Assert.Equal(Notice(GameServer.Result.NothingToClaim), Notice(() => Activities.GetDayLoginGift(4)));
		Assert.Equal(blades + 1, Bag(30003));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheDestinyPushAfterLoginBringsTheAwardsAndOneIsClaimedOnce()
	{
		Login();
		RunUntil(() => mySingleton<MyActivityManage>.Instance.DestinyStateList.Count == 6);
		Assert.True(mySingleton<MyActivityManage>.Instance.HasDestiny);
		Open<UIDestiny>(UIConfig.ui_Destiny).Button.SimulateClick();
		// One frame runs so that the list the button opens is on top when Layer.GetTop reads it.
		UnityPlayer.Frame(0.02f);
		UIDestinyList list = (UIDestinyList)Layer.GetTop();
		list.TabBtn.ToggleBtns[2].uiItem.SimulateClick();
		UIDestinyItem heroes = (UIDestinyItem)list.Grid.Items[0];
		Assert.Equal("Own 3 heroes", heroes.Name.text);
		Assert.True(heroes.Botton.gameObject.activeSelf);

		int stones = Bag(51003);
		heroes.Botton.SimulateClick();
		// Award 5 is the one behind this row: its state reaches 2 once claimed, and
		// GetDestinyAward(5) below is refused as already claimed.
		RunUntil(() => mySingleton<MyActivityManage>.Instance.DestinyStateList[5].state == 2);
		heroes = (UIDestinyItem)list.Grid.Items[0];
		Assert.False(heroes.Botton.gameObject.activeSelf);
		Assert.Equal("tag_get", heroes.Tag.CurrentSprite.name);
		Assert.Equal(stones + 10, Bag(51003));
		Assert.Equal(Notice(GameServer.Result.AlreadyClaimed), Notice(() => Activities.GetDestinyAward(5)));
		Assert.Equal(Notice(GameServer.Result.NothingToClaim), Notice(() => Activities.GetDestinyAward(6)));

		// Claimed with the list closed, the award still lands.
		lock (World)
			World.destiny.Find(award => award.award_id == 6).state = 1;
		// Award 6 was set to state 1, claimable, on the server just above; with the list closed,
		// the reply must still update the activity manager.
		list.Close();
		Activities.GetDestinyAward(6);
		RunUntil(() => mySingleton<MyActivityManage>.Instance.DestinyStateList[6].state == 2);
		Assert.Equal(2, mySingleton<MyActivityManage>.Instance.DestinyStateList[6].state);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void TheGrowthFundIsRefusedShortOfGoldAndBoughtAtThePlayersLevel()
	{
		Login();
		UIGrowthFund fund = View<UIGrowthFund>("UIGrowthFund");
		fund.Show();
		RunUntil(() => fund.Grid.Items.Count == 5);
		Assert.Equal("1000", fund.Gold.text);
		Assert.True(fund.BuyBtn.gameObject.activeSelf);

		// The gold at login is short of the 1000 price, so the buy is refused.
		Assert.Equal(Notice(GameServer.Result.NotEnoughGold), Notice(() => fund.BuyBtn.SimulateClick()));
		lock (World)
		{
			World.player.gold = 1500;
		}
		fund.BuyBtn.SimulateClick();
		RunUntil(() => !fund.BuyBtn.gameObject.activeSelf);
		// 1500 on the server less the 1000 price leaves 500 on the client.
		Assert.Equal(500, mySingleton<PlayerInfo>.Instance.gold);
		// Bought at level 12: the level 10 award is passed, the level 15 one is to come.
		UIGrowthFundItem level10 = (UIGrowthFundItem)fund.Grid.Items[0];
		UIGrowthFundItem level15 = (UIGrowthFundItem)fund.Grid.Items[1];
		Assert.Equal("growth_fund_pass", level10.Icon.CurrentSprite.name);
		Assert.False(level15.AwardBtn.gameObject.activeSelf);
		Assert.False(level15.Icon.gameObject.activeSelf);
		// Award 2 is the level 15 row, above the player's level 12.
		Assert.Equal(Notice(GameServer.Result.LevelTooLow), Notice(() => Activities.GetGrowthFundAward(2)));
		Assert.Equal(Notice(GameServer.Result.AlreadyBought), Notice(() => Activities.GetGrowthBuy()));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void MazeChestsShowOrClaimTheirAwardsAndCellsShowTheirTip()
	{
		Login();
		UIMazeAwardChest award = View<UIMazeAwardChest>("UIMazeAwardChest");
		award.ID = 2;
		// A locked chest only shows its awards: the click opens a panel with two goods and claims
		// nothing.
		award.SetState(MazeChestState.Lock);
		award.UIItem.SimulateClick();
		UIAwardPanel panel = (UIAwardPanel)Layer.GetTop();
		Assert.Equal(2, panel.Goods.Items.Count);

		award.SetState(MazeChestState.Activate);
		award.UIItem.SimulateClick();
		RunUntil(() => { lock (World) return World.maze_awards.Contains(2); });
		lock (World)
		{
			Assert.Equal(new[] { 2 }, World.maze_awards.ToArray());
		}

		UIMazeCellTips tips = View<UIMazeCellTips>("UIMazeCellTips");
		UIMazeChest chest = View<UIMazeChest>("UIMazeChest");
		chest.InitState(award.transform, MazeChestState.Lock, 7, false, "A locked chest", tips);
		chest.UIItem.SimulateClick();
		chest.InitState(award.transform, MazeChestState.Activate, 7, false, "A locked chest", tips);
		chest.UIItem.SimulateClick();
		chest.UIItem.SimulateClick();
		RunUntil(() => { lock (World) return World.maze_treasures > 0; });
		// The pause gives a second claim from the double tap time to reach World, so a treasure
		// counted twice would show as 2.
		Thread.Sleep(100);
		lock (World)
		{
			Assert.Equal(1, World.maze_treasures);
		}

		UIMazeCellItem cell = View<UIMazeCellItem>("UIMazeCellItem");
		cell.SetInfo("maze_cell_1", "A quiet corridor", tips);
		// Pressing a cell shows the tips with its text and moves them under the cell; releasing
		// hides them.
		cell.Item.SimulateDown();
		Assert.True(tips.gameObject.activeSelf);
		Assert.Equal("A quiet corridor", tips.Desc.text);
		Assert.Same(cell.transform, tips.transform.parent);
		cell.Item.SimulateUp();
		Assert.False(tips.gameObject.activeSelf);
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
