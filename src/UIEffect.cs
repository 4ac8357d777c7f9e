using System;
using UnityEngine;

/// <summary>
/// A UI effect that plays for Duration seconds a loop, a number of loops (0: until destroyed), then
/// hides itself and calls back.
/// </summary>
public class UIEffect : MonoBehaviour
{
	public float Duration = 1f;

	private int _loops;
	private float _time;
	private Action<UIEffect> _callback;

	public void Play(Transform parent, Vector3 position, int loops = 1, Action<UIEffect> callback = null)
	{
		transform.parent = parent;
		transform.localPosition = position;
		_loops = loops;
		_time = 0f;
		_callback = callback;
		gameObject.SetActive(true);
	}

	private void Update()
	{
		_time += Time.deltaTime;
		if (_time < Duration)
		{
			return;
		}
		_time -= Duration;
		if (_loops > 0 && --_loops == 0)
		{
			gameObject.SetActive(false);
			if (_callback != null)
			{
				_callback(this);
			}
		}
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(gameObject);
	}
}
