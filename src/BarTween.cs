/*
 * Shows a fraction from 0 to 1 as the visible width of a clipped sprite. SetW sets it at once, and
 * SetTween eases to it with HOTween after a short delay.
 */
using UnityEngine;
using Holoville.HOTween;

public class BarTween : MonoBehaviour
{
	public tk2dClippedSprite ClipSprite;

	public void SetW(float ratio)
	{
		ClipSprite.ClipRect = new Rect(0,0,ratio,1.0f);
	}

	public void SetTween(float ratio)
	{
		ClipSprite.color = new Color(1,1,1,0.8f);
		// Stops any earlier tween on the sprite first, so that a new target takes over from a bar
		// that is still moving.
		HOTween.Kill(ClipSprite);
		HOTween . To (ClipSprite, 0.3f, new TweenParms()
		             . Prop ("ClipRect", new Rect(0,0,ratio,1.0f))
		             . Delay(0.3f)
		             . OnComplete(TweenComplete));
	}
	
	private void TweenComplete()
	{
	}
}
