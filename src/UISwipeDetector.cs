using System;
using UnityEngine;

/// <summary>
/// Reports a drag across its item, from press to release, as a swipe of that length.
/// </summary>
public class UISwipeDetector : MonoBehaviour
{
	public tk2dUIItem UIItem;

	public event Action<Vector3> OnSwipe;

	private Vector3 _start;

	private void Awake()
	{
		UIItem.OnDown += OnDown;
		UIItem.OnUp += OnUp;
	}

	private void OnDown()
	{
		_start = Input.mousePosition;
	}

	private void OnUp()
	{
		if (OnSwipe != null)
		{
			OnSwipe(Input.mousePosition - _start);
		}
	}
}
