using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// A row of up to MaxValue stars made from Star, of which Value are lit. SetValue pops the stars that
/// light up.
/// </summary>
public class UIStars : MonoBehaviour
{
	public tk2dSprite Star;
	public int MaxValue = 5;
	public float Spacing = 30f;
	public int SortingOrder;
	public int Value;

	private readonly List<tk2dSprite> _stars = new List<tk2dSprite>();

	public void SetValueWithoutAnimation(int value)
	{
		Star.gameObject.SetActive(false);
		while (_stars.Count < MaxValue)
		{
			tk2dSprite star = Instantiate(Star) as tk2dSprite;
			star.transform.parent = transform;
			star.transform.localPosition = new Vector3(_stars.Count * Spacing, 0f, 0f);
			star.name = "Star" + _stars.Count;
			_stars.Add(star);
		}
		Value = Mathf.Min(value, MaxValue);
		for (int i = 0; i < _stars.Count; i++)
		{
			_stars[i].gameObject.SetActive(i < Value);
		}
	}

	public void SetValue(int value)
	{
		int old = Value;
		SetValueWithoutAnimation(value);
		for (int i = old; i < Value; i++)
		{
			_stars[i].transform.localScale = new Vector3(2f, 2f, 1f);
			HOTween.To(_stars[i].transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Delay((i - old) * 0.1f));
		}
	}
}
