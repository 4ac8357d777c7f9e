using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// System texts and server notices of the language folder NativePath.Language.
/// </summary>
public class MyLanguageManager : mySingleton<MyLanguageManager>
{
	Dictionary<string, string> _SysText = new Dictionary<string, string>();
	Dictionary<string, string> _ServerNotice = new Dictionary<string, string>();

	public void InitSysText()
	{
		_SysText = Load("sys_text");
		_ServerNotice = Load("server_notice");
	}

	Dictionary<string, string> Load(string name)
	{
		return JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Language/" + NativePath.Language + "/" + name).text);
	}

	/// <summary>
	/// A key with no text comes back as itself.
	/// </summary>
	public string GetSysText(string key)
	{
		string text;
		return _SysText.TryGetValue(key, out text) ? text : key;
	}

	public string GetServerNotice(int code)
	{
		string text;
		return _ServerNotice.TryGetValue(code.ToString(), out text) ? text : code.ToString();
	}
}
