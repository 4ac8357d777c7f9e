/*
 * Creates the persistent data folder and removes the saved last_version preference.
 */
using System.IO;
using UnityEngine;

public class GameUtil
{
	public static void InitPersistentFolder()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
	}

	public static void LastVersion()
	{
		PlayerPrefs.DeleteKey("last_version");
		PlayerPrefs.Save();
	}
}
