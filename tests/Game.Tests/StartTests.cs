/*
 * Tests the launcher before and around login: the gateway screen, filling the player from the
 * world, managers being disposed when the first scene loads again, the back-key quit box, and a
 * purchase answered by the listener. RechargeAnswer is added to StaticGameUI to catch the recIap
 * message, since that is where the purchase answer is delivered.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	class RechargeAnswer : MonoBehaviour
	{
		/// <summary>
		/// Static, so the test can read it after the message was handled; it keeps the last
		/// payload.
		/// </summary>
		public static string Json;

		void recIap(string json)
		{
			Json = json;
		}
	}

	[Fact]
	public void GatewayLoginFillsThePlayerAndOpensTheMainScene()
	{
		UnityPlayer.Frame(0.02f);
		Assert.Equal(UIConfig.ui_Gateway, Layer.GetTop().Name);

		Login();
		MyHeroManager heroes = mySingleton<MyHeroManager>.Instance;

		// The default login uses the guest account.
		Assert.Equal("guest", mySingleton<UserInfo>.Instance.accid);
		Assert.Equal(World.player.name, mySingleton<PlayerInfo>.Instance.playerName);
		Assert.Equal(World.heroes.Count, heroes.HeroMap.Count);
		// Each world formation matches the client's formation of the same type.
		foreach (proto.t_hero_formation formation in World.formations)
			Assert.Equal(formation.heroid.ToArray(), heroes.HeroFormations[formation.type]);
		Assert.True(mySingleton<MyUIManager>.Instance.UI_MainMenu.gameObject.activeInHierarchy);

		// Loading the first scene again disposes the managers instead of starting over.
		Application.LoadLevel((int)MySystemManager.LevelLevel.Launcher);
		RunUntil(() => Application.loadedLevel == (int)MySystemManager.LevelLevel.Launcher);
		UnityPlayer.Frame(0.02f);
		Assert.Empty(mySingleton<MyHeroManager>.Instance.HeroMap);
	}

	[Fact]
	public void BackKeyAsksToQuitAndCancelReturnsToTheGateway()
	{
		UnityPlayer.Frame(0.02f);
		UILayer layer = Layer;
		UIBase gateway = layer.GetTop();

		Input.SimulateKey(KeyCode.Escape);
		UnityPlayer.Frame(0.02f);
		UnityPlayer.Frame(0.02f);
		UIMessageBox box = layer.GetTop() as UIMessageBox;
		// The box text comes from the system text key, not a literal.
		Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetSysText("system_quit_tint"), box.Text.text);
		// The box leaves the screen below it as it was.
		Assert.True(box.IsActived && gateway.gameObject.activeInHierarchy && gateway.IsActived);

		box.ButtonCancel.SimulateClick();
		UnityPlayer.Frame(0.02f);
		Assert.False(box.gameObject.activeSelf);
		Assert.True(gateway.IsActived);
		Assert.Equal(0, UnityPlayer.Errors);
	}

	[Fact]
	public void PurchaseIsAnsweredUnpaidAndClosesTheWaitingTint()
	{
		UnityPlayer.Frame(0.02f);
		UITopTint tint = mySingleton<MyUIManager>.Instance.UI_TopTint;
		tint.gameObject.SetActive(true);
		GameObject staticUI = GameObject.Find("StaticGameUI");
		staticUI.AddComponent<RechargeAnswer>();
		O4GameEventListener listener = staticUI.GetComponent<O4GameEventListener>();
		// Two frames let the answer arrive; it must hide the waiting tint and report rechargestate
		// false.
		listener.BuyIap("gold_60");
		UnityPlayer.Frame(0.02f);
		UnityPlayer.Frame(0.02f);
		Assert.False(tint.gameObject.activeSelf);
		Assert.Equal("false", LitJson.JsonMapper.ToObject<O4IapInfo>(RechargeAnswer.Json).rechargestate);
		Assert.NotNull(listener.shopData);
	}
}
