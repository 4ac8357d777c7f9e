using System;
using UnityEngine;
using Misc.Core.Signals;

/// <summary>
/// Kept across scene loads; each frame it hands out one network packet, runs the queued models and
/// raises UpdateSignal.
/// </summary>
public class MySystemManager : MonoBehaviour
{
	public enum LevelLevel
	{
		Launcher,
		Scene,
	}

	static MySystemManager _Instance;

	public static MySystemManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				GameObject go = new GameObject("MySystemManager");
				DontDestroyOnLoad(go);
				_Instance = go.AddComponent<MySystemManager>();
			}
			return _Instance;
		}
	}

	public bool Launched;
	public float DeltaTime;
	public readonly Signal UpdateSignal = new Signal();
	public readonly Signal<int> LevelLoadedSignal = new Signal<int>();

	public void LogGameStart()
	{
		Launched = true;
		myDebug.Log("game start " + DateTime.Now, "None");
	}

	void Update()
	{
		DeltaTime = Time.deltaTime;
		mySingleton<MyNetManager>.Instance.Dispatch(DeltaTime);
		mySingleton<MyModelManager>.Instance.Update();
		UpdateSignal.Dispatch();
	}

	void OnLevelWasLoaded(int level)
	{
		LevelLoadedSignal.Dispatch(level);
	}
}
