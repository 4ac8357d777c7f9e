using System;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Slides its object to a position, and shows or hides it.
/// </summary>
public class UIMoving : MonoBehaviour
{
	public Vector3 OriginPosition;
	public float Duration = 0.3f;
	public bool IsShow;

	public void Show()
	{
		IsShow = true;
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		IsShow = false;
		gameObject.SetActive(false);
	}

	public void MoveTo(Vector3 position, Action onComplete = null)
	{
		HOTween.Kill(transform);
		HOTween.To(transform, Duration, new TweenParms().Prop("localPosition", position).OnComplete(() =>
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}));
	}
}
