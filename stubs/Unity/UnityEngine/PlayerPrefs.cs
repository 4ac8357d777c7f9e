// Stand-in for UnityEngine.PlayerPrefs: the values are kept in a JSON file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Dictionary<string, object> Values {
			get {
				if (s_Values == null) {
					s_Values = new Dictionary<string, object>();
					if (File.Exists(FilePath)) {
						JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
						foreach (string key in data.Keys) {
							JsonData v = data[key];
							s_Values[key] = v.IsString ? (object)(string)v : v.IsDouble ? (object)(float)(double)v : v.IsLong ? (int)(long)v : (int)v;
						}
					}
				}
				return s_Values;
			}
		}

		static T Get<T>(string key, T defaultValue) {
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save() {
			if (s_Values == null)
				return;
			var data = new JsonData();
			data.SetJsonType(JsonType.Object);
			foreach (KeyValuePair<string, object> pair in s_Values)
				data[pair.Key] = pair.Value is float ? new JsonData((double)(float)pair.Value) : pair.Value is int ? new JsonData((int)pair.Value) : new JsonData((string)pair.Value);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, data.ToJson());
		}

		internal static void Reset() { s_Values = null; }
	}
}
