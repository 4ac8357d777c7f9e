// Stand-in for UnityEngine.Input, KeyCode and Debug: keys a host presses for one frame, log lines on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319
	}

	public static class Input {
		static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static bool GetKey(KeyCode key) { return s_Pressed.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Pressed.Contains(key); }

		// Presses and releases the key during the next frame.
		public static void SimulateKey(KeyCode key) {
			lock (s_Pending)
				s_Pending.Add(key);
		}

		internal static void BeginFrame() {
			lock (s_Pending) {
				s_Pressed.UnionWith(s_Pending);
				s_Pending.Clear();
			}
		}

		internal static void EndFrame() { s_Pressed.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}
}
