using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	class RechargeAnswer : MonoBehaviour
	{
		public static string Json;

		void recIap(string json)
		{
			Json = json;
		}
	}

	readonly GameServer.World _World = GameServer.World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
	readonly GameServer.Server _Server;

	public StartTests()
	{
		UnityPlayer.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		_Server = new GameServer.Server(_World);
		_Server.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + _Server.Port);
		// The first scene, as the Player builds it.
		UnityPlayer.SceneBuilder = level =>
		{
			if (level != 0) return;
			new GameObject("MyLauncher").AddComponent<MyLauncher>();
			new GameObject("StaticGameUI").AddComponent<O4GameEventListener>();
		};
		UnityPlayer.SceneBuilder(0);
	}

	public void Dispose()
	{
		_Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		UnityPlayer.SceneBuilder = null;
		foreach (Action dispose in new Action[] { mySingleton<MyNetManager>.Instance.DisposeInstance, mySingleton<MyUIManager>.Instance.DisposeInstance, mySingleton<MyHeroManager>.Instance.DisposeInstance })
			dispose();
		UnityPlayer.Reset();
	}

	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
		{
			UnityPlayer.Frame(0.02f);
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void GatewayLoginFillsThePlayerAndOpensTheMainScene()
	{
		UnityPlayer.Frame(0.02f);
		Assert.Equal(UIConfig.ui_Gateway, mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop().Name);

		UIGateway.Instance.ButtonLogin.SimulateClick();
		MyHeroManager heroes = mySingleton<MyHeroManager>.Instance;
		RunUntil(() => Application.loadedLevel == 1 && heroes.HeroMap.Count > 0 && heroes.HeroFormations.Count > 0);

		Assert.Equal("guest", mySingleton<UserInfo>.Instance.accid);
		Assert.Equal(_World.player.name, mySingleton<PlayerInfo>.Instance.playerName);
		Assert.Equal(_World.heroes.Count, heroes.HeroMap.Count);
		foreach (proto.t_hero_formation formation in _World.formations)
			Assert.Equal(formation.heroid.ToArray(), heroes.HeroFormations[formation.type]);
		Assert.True(mySingleton<MyUIManager>.Instance.UI_MainMenu.gameObject.activeInHierarchy);

		// Loading the first scene again disposes the managers instead of starting over.
		Application.LoadLevel(0);
		RunUntil(() => Application.loadedLevel == 0);
		UnityPlayer.Frame(0.02f);
		Assert.Empty(mySingleton<MyHeroManager>.Instance.HeroMap);
	}

	[Fact]
	public void BackKeyAsksToQuitAndCancelReturnsToTheGateway()
	{
		UnityPlayer.Frame(0.02f);
		UILayer layer = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer;
		UIBase gateway = layer.GetTop();

		Input.SimulateKey(KeyCode.Escape);
		UnityPlayer.Frame(0.02f);
		UnityPlayer.Frame(0.02f);
		UIMessageBox box = layer.GetTop() as UIMessageBox;
		Assert.Equal(mySingleton<MyLanguageManager>.Instance.GetSysText("system_quit_tint"), box.Text.text);
		Assert.True(box.IsActived && gateway.gameObject.activeInHierarchy);
		Assert.False(gateway.IsActived);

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
		listener.BuyIap("gold_60");
		UnityPlayer.Frame(0.02f);
		UnityPlayer.Frame(0.02f);
		Assert.False(tint.gameObject.activeSelf);
		Assert.Equal("false", LitJson.JsonMapper.ToObject<O4IapInfo>(RechargeAnswer.Json).rechargestate);
		Assert.NotNull(listener.shopData);
	}
}
