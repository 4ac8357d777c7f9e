using UnityEngine;

/// <summary>
/// A line of text over every screen that hides itself after Duration seconds.
/// </summary>
public class UITextTint : MonoBehaviour
{
	public TextMesh Text;
	public float Duration = 2f;

	private float _left;

	public void Show(string text)
	{
		Text.text = text;
		_left = Duration;
		gameObject.SetActive(true);
	}

	private void Update()
	{
		_left -= Time.deltaTime;
		if (_left <= 0f)
		{
			gameObject.SetActive(false);
		}
	}
}

/// <summary>
/// The waiting cover over every screen while the game waits for an answer.
/// </summary>
public class UITopTint : MonoBehaviour
{
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
