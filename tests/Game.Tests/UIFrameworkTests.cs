/*
 * Tests drive the game's UI the way a player would: they open screens by their config id, simulate
 * clicks and typing, and advance frames with UnityPlayer.Frame. They then check which screen Layer
 * reports on top and which screens are active. The tests also cover tutorial progress stored in
 * PlayerPrefs and mail pushed by World that was never requested.
 */
using System;
using System.Collections.Generic;
using proto;
using UnityEngine;
using Xunit;

public class UIFrameworkTests : GameTest
{
	/// <summary>
	/// Builds a one-count goods node whose config comes from MyGoodsManager by type id.
	/// </summary>
	static GoodsNode Goods(int id, int typeId)
	{
		return new GoodsNode().Init(id, typeId, 1, 0, 0, 0, MyGoodsManager.Instance.GetGoodsConfig(typeId), 0);
	}

	[Fact]
	public void ScreenOpenedByIdShowsOnTopTakesItsGridClickAndClosingPopsIt()
	{
		MyUIManager manager = mySingleton<MyUIManager>.Instance;
		// A soul stone has no backpack tab, so the All tab leaves it out.
		MyGoodsManager.Instance.SetGoodsList(new List<GoodsNode> { Goods(1, 10001), Goods(2, 30001), Goods(3, 40003), Goods(4, 51001) });
		UnityPlayer.Frame(0.02f);
		// The screen on top is kept so the test can check that it is on top again after the
		// backpack closes.
		UIBase gateway = Layer.GetTop();

		UIBackpack backpack = Open<UIBackpack>(UIConfig.ui_Backpack);
		Assert.Same(backpack, Layer.GetTop());
		Assert.True(backpack.IsActived);
		Assert.False(gateway.IsActived);
		// Four goods minus the soul stone leaves 3 grid items.
		Assert.Equal(3, backpack.Goods.Items.Count);

		UIGoodsItem item = (UIGoodsItem)backpack.Goods.Items[1];
		item.UIItem.SimulateClick();
		Assert.Equal(item.GoodsData.Config.name, backpack.Details.Name.text);

		// Clicking the mask closes the backpack. The gateway is back on top at once, but it
		// becomes active only after the next frame.
		backpack.Mask.SimulateClick();
		Assert.False(backpack.gameObject.activeSelf);
		Assert.Same(gateway, Layer.GetTop());
		UnityPlayer.Frame(0.02f);
		Assert.True(gateway.IsActived);
	}

	[Fact]
	public void MessageBoxOverAPopupLeavesItActiveWithWhatWasTyped()
	{
		mySingleton<PlayerInfo>.Instance.playerName = "Traveler";
		UIChangeName changeName = Open<UIChangeName>(UIConfig.ui_ChangeName);
		changeName.TextInput.SimulateType("Dain Brook");
		changeName.ButtonOK.SimulateClick();
		UnityPlayer.Frame(0.02f);
		// Confirming the typed name raises a message box, which is on top after one frame.
		UIMessageBox box = (UIMessageBox)Layer.GetTop();

		box.ButtonCancel.SimulateClick();
		UnityPlayer.Frame(0.02f);
		Assert.Same(changeName, Layer.GetTop());
		Assert.True(changeName.IsActived);
		Assert.Equal("Dain Brook", changeName.TextInput.Text);
	}

	[Fact]
	public void ATutorialStartsOnItsScreenAfterItsFeatureAndEndsOnTheExpectedClicks()
	{
		Login();
		MyTutorialManager tutorials = mySingleton<MyTutorialManager>.Instance;
		Assert.False(tutorials.IsTutoring());

		// The backpack tutorial (feature 2, reached at level 3) points at an exp potion, then at its use button.
		UIBackpack backpack = Open<UIBackpack>(UIConfig.ui_Backpack);
		Assert.True(tutorials.IsTutoring());
		// Find returns null if no exp potion is listed, so the click below would then throw.
		UIGoodsItem potion = (UIGoodsItem)backpack.Goods.Items.Find(item => ((UIGoodsItem)item).GoodsData.Config.subtype == (int)GoodsSubType.Consumable_Exp && ((UIGoodsItem)item).GoodsData.Config.type == GoodsType.Consumable);
		potion.UIItem.SimulateClick();
		Assert.True(tutorials.IsTutoring());
		backpack.Details.ButotnRight.SimulateClick();
		Assert.False(tutorials.IsTutoring());
		// The finished tutorial is saved as 1 under the key "tutorial_1".
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial_1"));
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void APushNobodyAskedForReachesItsModelThroughTheFrameLoop()
	{
		Login();
		RunUntil(() => mySingleton<MyMailManager>.Instance.MailList.Count > 0);
		int mails = mySingleton<MyMailManager>.Instance.MailList.Count;

		// World is locked while the push is scheduled 0.1 later, so the push arrives unrequested
		// while RunUntil runs the frame loop.
		lock (World)
		{
			World.After(0.1, () => World.Push(new m_mail_has_new_toc { mail = new t_mail_one { id = 9, title = "Pushed" } }));
		}
		RunUntil(() => mySingleton<MyMailManager>.Instance.MailList.Count > mails);
		// The push must add exactly one mail.
		Assert.Equal(mails + 1, mySingleton<MyMailManager>.Instance.MailList.Count);
	}
}
