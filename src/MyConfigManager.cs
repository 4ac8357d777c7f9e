using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Builds each config collection once from the JSON tables in Resources/Config and keeps it.
/// </summary>
public class MyConfigManager : mySingleton<MyConfigManager>
{
	readonly Dictionary<string, object> _Collections = new Dictionary<string, object>();
	readonly Dictionary<string, string> _GameConfigs = new Dictionary<string, string>();

	public MyConfigManager()
	{
		// UI ids are written by name in the tables
		JsonMapper.RegisterImporter<string, UIConfig>(name => (UIConfig)Enum.Parse(typeof(UIConfig), name));
	}

	public static T Load<T>(string table)
	{
		return JsonMapper.ToObject<T>(Resources.Load<TextAsset>("Config/" + table).text);
	}

	public T GetCollection<T>(string name) where T : new()
	{
		object collection;
		if (!_Collections.TryGetValue(name, out collection))
		{
			collection = new T();
			_Collections[name] = collection;
		}
		return (T)collection;
	}

	/// <summary>
	/// A single value of the game_config table; an unloaded key is read from the table again.
	/// </summary>
	public string GetGameConfig(string key)
	{
		string value;
		if (!_GameConfigs.TryGetValue(key, out value))
		{
			Load<Dictionary<string, string>>("game_config").TryGetValue(key, out value);
			_GameConfigs[key] = value;
		}
		return value;
	}

	public void UnloadGameConfig(string key)
	{
		_GameConfigs.Remove(key);
	}
}
