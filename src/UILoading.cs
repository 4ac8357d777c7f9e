using System.Collections;
using UnityEngine;

/// <summary>
/// Shown while a level loads; it closes itself once the level is loaded.
/// </summary>
public class UILoading : UIPopBase
{
	public void LoadScene(int level)
	{
		StartCoroutine(_LoadScene(level));
	}

	IEnumerator _LoadScene(int level)
	{
		// One frame passes first, so the screen shows and the caller can hook the level-loaded signal.
		yield return null;
		Application.LoadLevel(level);
		Close();
	}
}
