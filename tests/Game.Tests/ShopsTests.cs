/*
 * Tests shop and economy managers after login: the mystery shop's discovery and vanishing, the
 * minute poll for due refreshes, refresh prices, midas and pit-raid configs, and two UI widgets
 * built from prefabs. Most tests read manager state directly and set server fields under the World
 * lock. Now gives Unix seconds for comparing refresh times; ServerTime.Time is used where the
 * client computes against server time.
 */
using System;
using proto;
using UnityEngine;
using Xunit;

public class ShopsTests : GameTest
{
	static int Now
	{
		get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}

	[Fact]
	public void DiscoveredShopShowsItsTintAndVanishesWithItsBuilding()
	{
		Login();
		// The login started the resource manager with its versions and atlases.
		MyResourceManager resources = mySingleton<MyResourceManager>.Instance;
		// Login already loaded versions and atlases, so these work without further setup.
		Assert.True(resources.IsPersistentPath("UI/UIBackpack"));
		Assert.NotNull(resources.GetGoodsAtlas());
		Assert.NotNull(resources.GetArtMiniAtlas());

		MyShopManager shops = MyShopManager.Instance;
		// The building sits at the same index as the Mystery entry in the Shops array.
		GameObject building = SceneBuildingControl.Instance.Buildings[Array.IndexOf(SceneBuildingControl.Instance.Shops, ShopID.Mystery)];
		Assert.False(building.activeSelf);

		// As a scene's caller would.
		GameObject.Find("MyShopManager").SendMessage("ShopDiscover", ShopID.Mystery);
		UnityPlayer.Frame(0.02f);
		UIMysteryShopTint tint = (UIMysteryShopTint)Layer.GetTop();
		Assert.Equal("Mystery Merchant", tint.ShopName.text);

		RunUntil(() => building.activeSelf);
		ShopInfo info = shops.GetShopInfo(ShopID.Mystery);
		lock (World)
			Assert.Equal(World.shops.Find(shop => shop.shop_id == (int)ShopID.Mystery).shop_goods.Count, info.GetGoodsList().Count);
		Assert.True(info.ShopData.refresh_time > Now);
		Assert.NotEmpty(info.GetGoodsList());

		// Once discovered, the shop's info tells that it vanishes in a second.
		info.ShopData.disappear_time = ServerTime.Time + 1;
		shops.SetShopInfo(info.ShopData);
		RunUntil(() => !building.activeSelf);
		Assert.False(building.activeSelf);
		Assert.False(shops.ShopAvailable(ShopID.Mystery));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void MinutePollAsksAgainForAShopWhoseRefreshIsDue()
	{
		Login();
		MyShopManager shops = MyShopManager.Instance;
		// General has no info until its reply arrives after login.
		Assert.Null(shops.GetShopInfo(ShopID.General));
		RunUntil(() => shops.ShopAvailable(ShopID.General));
		ShopInfo info = shops.GetShopInfo(ShopID.General);
		Assert.Equal(2, info.ShopData.refresh_times);

		// The refresh hour passes.
		lock (World)
			World.shops[0].refresh_time = Now - 1;
		info.ShopData.refresh_time = Now - 1;
		// Advances 61 seconds so the minute poll runs at least once.
		UnityPlayer.Frame(61f);
		RunUntil(() => info.ShopData.refresh_time > Now);
		Assert.True(info.ShopData.refresh_time > Now);
		// The same ShopInfo is updated in place rather than replaced.
		Assert.Same(info, shops.GetShopInfo(ShopID.General));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	/// <summary>
	/// 0 refreshes cost 10, 1 cost 20, 3 cost 100, and 7, past the table, keeps the last price of
	/// 100.
	/// </summary>
	[Theory]
	[InlineData(0, 10)]
	[InlineData(1, 20)]
	[InlineData(3, 100)]
	[InlineData(7, 100)]
	public void RefreshCostClimbsWithTheRefreshCountAndStaysAtTheLast(int times, int cost)
	{
		// Loads the shop configs without logging in.
		MyShopManager.Instance.Initialize();
		ShopInfo info = new ShopInfo { Config = MyShopManager.Instance.GetShopConfig(ShopID.General), ShopData = new t_goods_shop_info { refresh_times = times } };
		Assert.Equal(cost, info.GetRefreshCost());
	}

	[Fact]
	public void MidasTimesComeWithThePlayerAndCoinAndGoldFollowLevelAndTimes()
	{
		Login();
		MyMidasManager midas = mySingleton<MyMidasManager>.Instance;
		Assert.Equal(World.player.midas_times, midas.midas_times);
		Assert.Equal(mySingleton<MyChargeManager>.Instance.GetVipConfig(World.player.vip_level).midas_times, midas.midas_max_times);

		// Coin follows level: 2200 at the player's level, 1100 at level 1, and 0 for levels 0 and
		// 31 outside the table.
		Assert.Equal(2200, midas.GetMidasCoin(mySingleton<PlayerInfo>.Instance.level));
		Assert.Equal(1100, midas.GetMidasCoin(1));
		Assert.Equal(0, midas.GetMidasCoin(0));
		Assert.Equal(0, midas.GetMidasCoin(31));

		Assert.Equal(10, midas.MAX_CONFIG_MIDAS_TIMES);
		Assert.Equal(10, midas.GetMidasConfig(1).gold);
		Assert.Equal(100, midas.GetMidasConfig(midas.MAX_CONFIG_MIDAS_TIMES).gold);
		// Configs exist for times 1 to 10 only; 11 gives null.
		Assert.Null(midas.GetMidasConfig(midas.MAX_CONFIG_MIDAS_TIMES + 1));
	}

	[Fact]
	public void PitRaidChallengeCoolsDownAndAwardsFollowTreeAndLevel()
	{
		Login();
		MyRobpitManager robpit = mySingleton<MyRobpitManager>.Instance;
		// The award index for tree 2, pit 1.
		int award = robpit.AwardsConfig[2, 1];
		Assert.Equal(2, award);
		RobpitAwardContentConfig content = robpit.GetAwardContent(award, 2);
		Assert.Equal((int)MoneyType.Coin, content.award_type);
		Assert.Equal(15.0, content.award_num_per_unit);

		mySingleton<MyNetManager>.Instance.Send(new m_robpit_challenge_tos { tree_id = 2, pit_id = 1 });
		RunUntil(() => robpit.robpitMess != null);
		lock (World)
			Assert.Equal(World.robpit_challenge_time, robpit.robpitMess.challenge_time);
		Assert.True(robpit.IsFight);
		// SetTime starts the cooldown, so getCD is within one second of challenge_cd minutes, and
		// clears IsFight.
		robpit.SetTime();
		Assert.InRange(robpit.getCD(), robpit.RobpitConfig.challenge_cd * 60 - 1, robpit.RobpitConfig.challenge_cd * 60);
		Assert.False(robpit.IsFight);

		// A second challenge within the cooldown is refused with its notice.
		robpit.IsFight = true;
		UITextTint tint = mySingleton<MyUIManager>.Instance.UI_TextTint;
		mySingleton<MyNetManager>.Instance.Send(new m_robpit_challenge_tos { tree_id = 2, pit_id = 1 });
		RunUntil(() => tint.gameObject.activeSelf);
		Assert.False(robpit.IsFight);
		Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetServerNotice(GameServer.Result.CoolingDown), tint.Text.text);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void VipIntroTipCountsDownToTheEndOfTheSectionCharge()
	{
		Login();
		ShopVipIntroTips tip = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/ShopVipIntroTips"))).GetComponent<ShopVipIntroTips>();
		tip.Show();
		UnityPlayer.Frame(0.02f);
		string text = tip.Desc.text;
		// The text holds the amount still to charge, goal minus charged.
		Assert.Contains((World.section_charge.charge_goal - World.section_charge.charged).ToString(), text);
		Assert.Contains("Storm Lord", text);
		TimeSpan left = TimeSpan.FromSeconds(mySingleton<MyChargeManager>.Instance.GetSectionChargeState().expire_time - ServerTime.Time);
		// Remaining time as days and zero-padded hours and minutes; newlines are replaced so a
		// wrap does not break the match.
		Assert.Contains(string.Format("{0}d {1:D2}:{2:D2}", left.Days, left.Hours, left.Minutes), text.Replace("\n", " "));

		UnityPlayer.Frame(1f);
		// One second later the text changes, and the back is sized to the text width plus 50.
		Assert.NotEqual(text, tip.Desc.text);
		Assert.Equal(tip.Desc.renderer.bounds.size.x + 50f, tip.Back.dimensions.x);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void BarTweensToItsRatioAfterTheDelay()
	{
		BarTween bar = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/BarTween"))).GetComponent<BarTween>();
		// SetW applies the width at once.
		bar.SetW(0.25f);
		Assert.Equal(0.25f, bar.ClipSprite.ClipRect.width);

		bar.SetTween(0.75f);
		// A second SetTween replaces the target, so the bar heads for 0.5, not 0.75.
		bar.SetTween(0.5f);
		UnityPlayer.Frame(0.25f);
		// After 0.25 s nothing has moved yet.
		Assert.Equal(0.25f, bar.ClipSprite.ClipRect.width);
		UnityPlayer.Frame(0.2f);
		// At 0.45 s the width is between start and target; by 0.65 s it reaches 0.5 with alpha
		// 0.8.
		Assert.InRange(bar.ClipSprite.ClipRect.width, 0.26f, 0.49f);
		UnityPlayer.Frame(0.2f);
		Assert.Equal(0.5f, bar.ClipSprite.ClipRect.width);
		Assert.Equal(0.8f, bar.ClipSprite.color.a);
	}
}
