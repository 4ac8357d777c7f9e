using UnityEngine;

public class MyGuildManage : mySingleton<MyGuildManage>
{
	public bool IsGuild;
	public GuildInfo MyGuildInfo;

	/// <summary>
	/// Breaks the text into lines no wider than width when shown in the given mesh.
	/// </summary>
	public static string BreakLine(string text, TextMesh mesh, float width)
	{
		string result = StringUtil.Wrap(text, line => {
			mesh.text = line;
			return mesh.renderer.bounds.size.x <= width;
		});
		mesh.text = result;
		return result;
	}
}

public class GuildInfo
{
	public int guild_id;
	public string guild_name;
}
