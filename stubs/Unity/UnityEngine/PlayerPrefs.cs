// Stand-in for UnityEngine.PlayerPrefs: the values are kept in a JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, int> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, int> Values {
			get {
				if (s_Values == null)
					s_Values = File.Exists(FilePath) ? JsonMapper.ToObject<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
				return s_Values;
			}
		}

		public static int GetInt(string key) {
			int value;
			Values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save() {
			if (s_Values == null)
				return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonMapper.ToJson(s_Values));
		}

		/// <summary>
		/// Drops unsaved values; the next read reloads the file, so only saved values outlast a
		/// Reset.
		/// </summary>
		internal static void Reset() { s_Values = null; }
	}
}
