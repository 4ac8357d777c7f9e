/*
 * Resolves the resource root for a relative path. It returns persistentDataPath when that file
 * exists there, else streamingAssetsPath, each with a trailing slash but without the path itself.
 */
using System.IO;
using UnityEngine;

public class NativePath
{
	public static string Language = "cn";
	public static string Pkg_UIPath = "UI/";

	public static string GetRealResPath(string path)
	{
		string updated = Application.persistentDataPath + "/";
		return File.Exists(updated + path) ? updated : Application.streamingAssetsPath + "/";
	}
}
