using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A text that rises for a second and then goes away.
/// </summary>
public class UITextEffect : MonoBehaviour
{
	public TextMesh Text;

	public void Show(string text)
	{
		Text.text = text;
		gameObject.SetActive(true);
		HOTween.To(transform, 1f, new TweenParms().Prop("localPosition", transform.localPosition + new Vector3(0f, 50f, 0f)).OnComplete(() => Destroy(gameObject)));
	}
}
