// Stand-in for UnityEngine.Input, KeyCode and Debug: keys a host presses for one frame, log lines on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape = 27
	}

	public static class Input {
		static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>();

		// Where the touch is; the host moves it.
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKeyUp(KeyCode key) { return s_Pressed.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Pressed.Contains(key); }

		// Presses and releases the key during the next frame.
		public static void SimulateKey(KeyCode key) { s_Pressed.Add(key); }

		public static void SimulateTouchAt(Vector3 position) { mousePosition = position; }

		internal static void EndFrame() { s_Pressed.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
	}
}
