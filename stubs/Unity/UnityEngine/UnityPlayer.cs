// Stand-in for the engine's player loop: the frame that a host (the Player, the tests) drives.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public static class UnityPlayer {
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// Messages and coroutines that threw: the engine logs them and goes on.
		public static int Errors { get; private set; }
		internal static bool QuitRequested { get; set; }
		// Builds the objects of a scene after Application.LoadLevel(index) cleared the old one.
		public static Action<int> SceneBuilder;

		public static void Frame(float dt) {
			Time.Advance(dt);
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
				if (mb.m_Live && !mb.m_Started) {
					mb.m_Started = true;
					Send(mb, "Start");
				}
			// FixedUpdate runs exactly once per frame whatever dt is; Unity runs it zero or more
			// times per frame, on its fixed timestep.
			SendAll("FixedUpdate");
			SendAll("Update");
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
				if (mb.m_GameObject != null && mb.m_GameObject.activeInHierarchy)
					mb.RunCoroutines();
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
				mb.RunInvokes();
			Holoville.HOTween.HOTween.Tick(dt);
			SendAll("LateUpdate");
			Object.DestroyPending(false);
			Application.LoadPending();
			AndroidJavaObject.Answer();
			Input.EndFrame();
		}

		public static void Run(Func<bool> keepRunning) {
			var clock = Stopwatch.StartNew();
			double last = 0;
			while (!QuitRequested && keepRunning()) {
				double now = clock.Elapsed.TotalSeconds;
				Frame((float)(now - last));
				last = now;
				int wait = (int)((last + 1.0 / 60 - clock.Elapsed.TotalSeconds) * 1000);
				if (wait > 0)
					Thread.Sleep(wait);
			}
			PlayerPrefs.Save();
		}

		public static void Reset() {
			foreach (GameObject go in GameObject.s_All.ToArray())
				if (go.transform.parent == null)
					Object.DestroyNow(go);
			Object.DestroyPending(true);
			MonoBehaviour.s_All.Clear();
			GameObject.s_All.Clear();
			Time.Reset();
			Input.EndFrame();
			Application.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			AndroidJavaObject.Reset();
			SceneBuilder = null;
			QuitRequested = false;
			Errors = 0;
		}

		static void SendAll(string message) {
			foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
				if (mb.m_Live && mb.m_Started)
					Send(mb, message);
		}

		// Calls a message method by name like the engine: private ones and those of base classes too, the most derived one wins.
		internal static bool Send(MonoBehaviour mb, string message, object value = null) {
			MethodInfo m = FindMethod(mb.GetType(), message, value != null);
			if (m == null)
				return false;
			try {
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException ex) {
				LogException(ex.InnerException);
			} catch (ArgumentException ex) {
				LogException(ex);
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name, bool withValue) {
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
				s_Methods[type] = methods = new Dictionary<string, MethodInfo>();
			string key = withValue ? name + "/1" : name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= (withValue ? 1 : 0) && (found == null || m.GetParameters().Length > 0))
						found = m;
			return methods[key] = found;
		}

		internal static void LogException(Exception ex) {
			Errors++;
			Debug.LogException(ex);
		}
	}
}
