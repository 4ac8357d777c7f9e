/*
 * Drives the backpack, consumable hero list and day-login screens through simulated taps, then
 * checks the client's goods, coin and hero data against GameServer's World. Each test logs in
 * through GameTest and opens a screen. It then picks a stack with Pick or a hero row with Row, and
 * lets RunUntil pump frames until the server's reply has been applied. World is read and written
 * only inside lock (World), because the server answers while the test runs the frame loop.
 * Expected counts follow the loaded world, where for example type 10001 starts at 12 and coin at
 * 20000.
 */
using System.Linq;
using proto;
using UnityEngine;
using Xunit;

public class BackpackTests : GameTest
{
	/// <summary>
	/// Reads the client's MyGoodsManager, not World, so the count changes only after a reply has
	/// been applied on the client.
	/// </summary>
	static int Count(int typeId)
	{
		return MyGoodsManager.Instance.GetCountByTypeID(typeId);
	}

	static UIBackpack OpenBackpack()
	{
		return Open<UIBackpack>(UIConfig.ui_Backpack);
	}

	static void Pick(UIBackpack backpack, int typeId)
	{
		// Taps the first cell of the current tab whose goods type matches, which fills
		// backpack.Details with that stack. First throws if the tab shows no such type.
		backpack.Goods.Items.Cast<UIGoodsItem>().First(item => item.GoodsData.TypeId == typeId).UIItem.SimulateClick();
	}

	/// <summary>
	/// The hero list for a goods stack, as the detail pane opens it.
	/// </summary>
	static UIConsumableHerolist OpenHeroList(int goodsId)
	{
		// The screen is shown directly and given the stack by its goods id, an instance id and not
		// a type id. One frame then runs so the rows exist before Row searches them.
		UIConsumableHerolist list = (UIConsumableHerolist)mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ConsumableHeroList);
		list.SetGoodsInfo(MyGoodsManager.Instance.Get(goodsId));
		UnityPlayer.Frame(0.02f);
		return list;
	}

	static UIConsumeableHeroListItem Row(UIConsumableHerolist list, int heroId)
	{
		// First throws when the hero has no row in the list.
		return list.Content.Items.Cast<UIConsumeableHeroListItem>().First(item => item.Hero.id == heroId);
	}

	[Fact]
	public void SellingPartOfAStackLowersItsCountAndRaisesTheCoinByItsPrice()
	{
		Login();
		UIBackpack backpack = OpenBackpack();
		Pick(backpack, 10001);
		// The left detail button opens the sell popup, which is the top layer only after the frame
		// that follows.
		backpack.Details.ButtonLeft.SimulateClick();
		UnityPlayer.Frame(0.02f);
		UIGoodsSell sell = (UIGoodsSell)Layer.GetTop();
		// One down/up on the right button before selling. Trace: the stack goes from 12 to 10 and
		// coin from 20000 to 20100, so 2 are sold for 100.
		sell.ButtonRight.SimulateDown();
		sell.ButtonRight.SimulateUp();
		sell.ButtonSell.SimulateClick();
		// The backpack becoming active again marks the popup as closed, so the asserts run after
		// the reply.
		RunUntil(() => backpack.IsActived);

		Assert.Equal("Owned: 10", backpack.Details.Count.text);
		Assert.Equal(10, Count(10001));
		Assert.Equal(20100, mySingleton<PlayerInfo>.Instance.coin);
		// The same sale must also show in the server's own records.
		lock (World)
		{
			Assert.Equal(10, World.CountOf(10001));
			Assert.Equal(20100, World.player.coin);
		}

		// The cell that showed a fragment shows no tag for the consumable it shows next.
		backpack.TabGroup.SelectedIndex = 3;
		// On tab 3 the first cell shows a fragment. Assert.Same proves tab 1 reuses that cell
		// object, so the tag has to be switched off on reuse and not only on creation.
		UIGoodsItem cell = (UIGoodsItem)backpack.Goods.Items[0];
		Assert.True(cell.FragmentTag.gameObject.activeInHierarchy);
		backpack.TabGroup.SelectedIndex = 1;
		Assert.Same(cell, backpack.Goods.Items[0]);
		Assert.False(cell.FragmentTag.gameObject.activeInHierarchy);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void ARefusedRequestChangesNothingAndShowsItsNotice()
	{
		Login();
		// Requests go straight through GoodsController, skipping the UI checks, so each one
		// reaches the server and comes back as a refusal code.
		GoodsController goods = mySingleton<MyNetManager>.Instance.goodsController;
		TextMesh notice = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		// More than owned, a worn sword, a quality stone used as a consumable.
		foreach (var refused in new[] { new { Send = (System.Action)(() => goods.Shop_Sell(1, 13)), Code = GameServer.Result.NotEnoughGoods },
			new { Send = (System.Action)(() => goods.Shop_Sell(6, 1)), Code = GameServer.Result.GoodsWorn },
			new { Send = (System.Action)(() => goods.UseGoodsConsumables(3, 1)), Code = GameServer.Result.CannotUse } })
		{
			// Clearing the notice first lets RunUntil notice a new notice even when it repeats the
			// previous text.
			notice.text = "";
			refused.Send();
			RunUntil(() => notice.text != "");
			Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetServerNotice(refused.Code), notice.text);
		}
		// After all three refusals nothing has moved: 12 of 10001, 8 of 10031, coin 20000, and one
		// of goods 6.
		Assert.Equal(12, Count(10001));
		Assert.Equal(8, Count(10031));
		lock (World)
		{
			Assert.Equal(20000, World.player.coin);
			Assert.Equal(1, World.goods.Find(item => item.id == 6).num);
		}
	}

	[Fact]
	public void ABoxOpensWithItsKeyOrByItselfAndGrantsItsGiftRow()
	{
		Login();
		UIBackpack backpack = OpenBackpack();
		// The bronze chest takes a key and gives 3 small and 1 large exp potion.
		Pick(backpack, 21011);
		backpack.Details.ButotnRight.SimulateClick();
		// Trace: the chest is used up, 10001 rises from 12 to 15 and 10002 reaches 4.
		RunUntil(() => Count(21011) == 0);
		Assert.Equal(1, Count(20011));
		Assert.Equal(15, Count(10001));
		Assert.Equal(4, Count(10002));

		// The supply crate opens by itself and gives 2 small potions, 2 energy drinks and 500 coin.
		Pick(backpack, 21001);
		backpack.Details.ButotnRight.SimulateClick();
		// The crate stack only drops to 1. The coin is waited for separately, so the coin assert
		// cannot run before 20000 + 500 arrives.
		RunUntil(() => Count(21001) == 1);
		RunUntil(() => mySingleton<PlayerInfo>.Instance.coin == 20500);
		// 15 + 2 small potions = 17.
		Assert.Equal(17, Count(10001));
		Assert.Equal(7, Count(10011));
		Assert.Equal(20500, mySingleton<PlayerInfo>.Instance.coin);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void ComposeTakesTheMaterialsAndCoinOrIsRefusedWithoutTheCoin()
	{
		Login();
		UIBackpack backpack = OpenBackpack();
		TextMesh notice = mySingleton<MyUIManager>.Instance.UI_TextTint.Text;
		// World's coin is lowered only on the server, so the client still sends the request and
		// the server refuses it with NotEnoughCoin. All 14 materials stay.
		lock (World)
			World.player.coin = 400;
		Pick(backpack, 40003);
		backpack.Details.ButotnRight.SimulateClick();
		RunUntil(() => notice.text != "");
		Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetServerNotice(GameServer.Result.NotEnoughCoin), notice.text);
		Assert.Equal(14, Count(40003));

		lock (World)
			World.player.coin = 20000;
		// Details still shows 40003, so no second Pick is needed. Trace: 14 - 10 = 4 materials
		// remain and 20000 - 500 = 19500 coin, for one 30003.
		backpack.Details.ButotnRight.SimulateClick();
		RunUntil(() => Count(30003) == 1);
		Assert.Equal(4, Count(40003));
		Assert.Equal(19500, mySingleton<PlayerInfo>.Instance.coin);
		// The new blade is the head of its type's collection. It must be flagged as new equipment
		// and appear among the backpack cells.
		GoodsNode blade = MyGoodsManager.Instance.GetCollection(30003).List.First.Value;
		Assert.True(MyGoodsManager.Instance.IsNewEquip(blade.Id));
		Assert.Contains(backpack.Goods.Items, item => ((UIGoodsItem)item).GoodsData == blade);
	}

	[Fact]
	public void ExpItemsLevelAHeroUpToTheMaxHeroLevelAndQueueTheSkillItOpens()
	{
		// Set before Login so the cap arrives with the login data.
		lock (World)
			World.player.hero_level = 5;
		Login();
		// Swift Archer, level 4 with no exp: two large potions (1000 exp) reach level 5 (400 + 500), the third tap is refused.
		UIConsumableHerolist list = OpenHeroList(2);
		UIConsumeableHeroListItem archer = Row(list, 3);
		// The first potion's preview lands on the level cap: the bar fills and the level shows 5.
		archer.UIItem.SimulateClick();
		// 100 frames of 0.02 s give the preview bar time to fill before the level text is read.
		for (int i = 0; i < 100; i++)
			UnityPlayer.Frame(0.02f);
		Assert.Equal("5", archer.HeroLevel.text);
		// Trace: of the three taps, the first two are accepted, 1000 exp, and the third is refused
		// at the cap. Number goes down one per accepted tap to 1.
		for (int i = 0; i < 2; i++)
			archer.UIItem.SimulateClick();
		Assert.Equal(1, list.GoodsInfo.Number);
		// Count(10002) reaches 1 only after the list is closed, once the uses have been applied.
		list.ButtonClose.SimulateClick();
		RunUntil(() => Count(10002) == 1);

		HeroInfo hero = mySingleton<MyHeroManager>.Instance.getHeroInfo(3);
		Assert.Equal(5, hero.heroData.level);
		// Trace: 1000 exp - 400 for level 5 leaves 500, which equals that level's exp_max of 500.
		Assert.Equal(500, hero.heroData.exp);
		Assert.Equal(500, hero.heroData.exp_max);
		// Single fails unless exactly one unlock was queued.
		HeroSkillUnlockData unlock = mySingleton<MyHeroManager>.Instance.SkillUnlockDataList.Single();
		Assert.Equal(new[] { 3201 }, unlock.unlockedSkills);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void EquipmentTakesAFreeSlotOrSendsTheWornItemBackToTheBag()
	{
		int sword;
		lock (World)
			sword = World.AddGoods(30001, 1).id;
		Login();
		// The knight (hero 1) wears Iron Sword 6: armor goes to a free slot, another sword sends 6 back.
		UIConsumableHerolist list = OpenHeroList(7);
		// Goods 7 goes to a free slot of the knight and leaves sword 6 on.
		Row(list, 1).UIItem.SimulateClick();
		RunUntil(() => MyGoodsManager.Instance.Get(7).HeroID == 1);
		// The first list is closed before a new one is opened for the second sword.
		list.Close();
		list = OpenHeroList(sword);
		Row(list, 1).UIItem.SimulateClick();
		RunUntil(() => MyGoodsManager.Instance.Get(sword).HeroID == 1);

		// HeroID 0 means sword 6 is back in the bag.
		Assert.Equal(0, MyGoodsManager.Instance.Get(6).HeroID);
		// Empty slots (id 0) are dropped and ids sorted, so the slot order does not affect the
		// comparison.
		int[] worn = mySingleton<MyHeroManager>.Instance.getHeroInfo(1).heroData.equips.Select(equip => equip.id).Where(id => id > 0).OrderBy(id => id).ToArray();
		Assert.Equal(new[] { 7, sword }, worn);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void ADayLoginEquipmentTipShowsItsAttributesAndSuit()
	{
		Login();
		UIDayLogin dayLogin = Open<UIDayLogin>(UIConfig.ui_DayLogin);
		// The state is built by hand, day 3 with one gift row for each of days 1 to 7, so no
		// server reply is involved.
		m_day_login_state_toc state = new m_day_login_state_toc { day = 3 };
		for (int day = 1; day <= 7; day++)
			state.gift_state.Add(new t_day_login_gift_state { day = day });
		dayLogin.SetState(state);
		UIDayLoginGoodsItem blade = dayLogin.GoodsList.Goods.Items.Cast<UIDayLoginGoodsItem>().First(item => item.GoodsData.TypeId == 30003);
		blade.UIItem.SimulateClick();

		// The tip must carry the name, the attack line and the suit name in its description.
		GoodsTips tips = dayLogin.GoodsList.Tips;
		Assert.True(tips.IsShow);
		Assert.Equal("Knight Blade", tips.TextName.text);
		Assert.Contains("Attack+60", tips.TextDesc.text);
		Assert.Contains("Knight Set", tips.TextDesc.text);
		Assert.Equal(0, UnityPlayer.Errors);
	}
}
