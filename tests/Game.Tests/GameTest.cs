using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The first scene as the Player builds it, against a server stand-in with a fresh world on a free
/// port; the test drives the frame loop.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer.World World = GameServer.World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
	protected readonly GameServer.Server Server;

	protected GameTest()
	{
		UnityPlayer.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
		Server = new GameServer.Server(World);
		Server.Start(0);
		Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + Server.Port);
		UnityPlayer.SceneBuilder = level =>
		{
			if (level == (int)MySystemManager.LevelLevel.Scene) Program.BuildBuildings();
			if (level != (int)MySystemManager.LevelLevel.Launcher) return;
			new GameObject("MyLauncher").AddComponent<MyLauncher>();
			new GameObject("StaticGameUI").AddComponent<O4GameEventListener>();
		};
		UnityPlayer.SceneBuilder(0);
	}

	public void Dispose()
	{
		Server.Stop();
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		mySingleton<MyNetManager>.Instance.DisposeInstance();
		// Every manager starts over, as in a new process.
		foreach (Type type in typeof(MyLauncher).Assembly.GetTypes())
			if (type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type.GetConstructor(Type.EmptyTypes) != null)
				typeof(mySingleton<>).MakeGenericType(type).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MyGoodsManager.DisposeInstance();
		MyShopManager.DisposeInstance();
		UnityPlayer.Reset();
	}

	protected static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 300 && !done(); i++)
		{
			UnityPlayer.Frame(0.02f);
			Thread.Sleep(10);
		}
	}

	protected static UILayer Layer
	{
		get { return mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer; }
	}

	/// <summary>
	/// Logs in through the gateway button and waits for the main scene with heroes, goods and mail.
	/// </summary>
	protected void Login()
	{
		UnityPlayer.Frame(0.02f);
		UIGateway.Instance.ButtonLogin.SimulateClick();
		int goods = 0;
		RunUntil(() =>
		{
			MyGoodsManager.Instance.ForEach(node => goods++);
			return Application.loadedLevel == (int)MySystemManager.LevelLevel.Scene && mySingleton<MyHeroManager>.Instance.HeroMap.Count > 0 && goods > 0 && mySingleton<MyMailManager>.Instance.MailList.Count > 0;
		});
		UnityPlayer.Frame(0.02f);
	}

	/// <summary>
	/// Opens a screen as a tap on the main scene would and lets it become active.
	/// </summary>
	protected static T Open<T>(UIConfig id) where T : UIBase
	{
		T ui = (T)mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(id);
		UnityPlayer.Frame(0.02f);
		return ui;
	}
}
