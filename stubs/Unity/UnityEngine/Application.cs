// Stand-in for UnityEngine.Application, Screen, SleepTimeout and Time.
using System;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		WP8Player = 20
	}

	public static class Application {
		static int s_PendingLevel = -1;

		public static int loadedLevel { get; private set; }
		/// <summary>
		/// Settable here; in Unity it is read-only and reports the running platform.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static int targetFrameRate { get; set; } = -1;

		public static string persistentDataPath {
			get {
				// Read from GAME_DATA, else ~/.gamedata; Unity picks a fixed folder per platform.
				string path = Environment.GetEnvironmentVariable("GAME_DATA");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gamedata") : path;
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		// The level changes at the end of the frame, as in the engine.
		public static void LoadLevel(int index) { s_PendingLevel = index; }

		public static void Quit() { UnityPlayer.QuitRequested = true; }

		// There is no browser: the page is printed and kept as the last one opened.
		public static string lastOpenedURL { get; private set; }

		public static void OpenURL(string url) {
			lastOpenedURL = url;
			Console.Out.WriteLine("OpenURL " + url);
		}

		internal static void LoadPending() {
			if (s_PendingLevel < 0)
				return;
			int level = s_PendingLevel;
			s_PendingLevel = -1;
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go.transform.parent == null && !go.m_DontDestroyOnLoad && !go.m_IsAsset)
					Object.DestroyNow(go);
			loadedLevel = level;
			if (UnityPlayer.SceneBuilder != null)
				UnityPlayer.SceneBuilder(level);
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
				if (mb.m_Live)
					UnityPlayer.Send(mb, "OnLevelWasLoaded", level);
		}

		internal static void Reset() {
			s_PendingLevel = -1;
			loadedLevel = 0;
			lastOpenedURL = null;
			platform = RuntimePlatform.WindowsEditor;
		}
	}

	public static class Screen {
		/// <summary>
		/// Always 960 by 640 here; Unity reports the actual screen size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt) {
			frameCount++;
			deltaTime = dt;
			time += dt;
		}

		internal static void Reset() {
			deltaTime = time = 0;
			frameCount = 0;
		}
	}
}
