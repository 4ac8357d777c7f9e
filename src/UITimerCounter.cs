using System;
using UnityEngine;

/// <summary>
/// Counts down on the frame loop and shows the time left in NativeTextMesh, through Formater when
/// set, else as string.Format(Format, days, hours, minutes, seconds). Calls back at the end.
/// </summary>
public class UITimerCounter : MonoBehaviour
{
	public TextMesh NativeTextMesh;
	public string Format = "{1:D2}:{2:D2}:{3:D2}";
	public Func<TimeSpan, string, string> Formater;

	private float _left;
	private int _end;
	private bool _running;
	private Action<object> _callback;
	private object _param;

	/// <summary>
	/// Counts from seconds down to end, then calls callback with param.
	/// </summary>
	public void StartCountDown(int seconds, int end = 0, Action<object> callback = null, object param = null)
	{
		_left = seconds;
		_end = end;
		_callback = callback;
		_param = param;
		_running = true;
		ShowTime();
	}

	public void Stop()
	{
		_running = false;
	}

	private void Update()
	{
		if (!_running)
		{
			return;
		}
		_left -= Time.deltaTime;
		if (_left <= _end)
		{
			_left = _end;
			_running = false;
			ShowTime();
			if (_callback != null)
			{
				_callback(_param);
			}
			return;
		}
		ShowTime();
	}

	private void ShowTime()
	{
		TimeSpan span = TimeSpan.FromSeconds(Mathf.Ceil(Mathf.Max(_left, 0f)));
		NativeTextMesh.text = Formater != null ? Formater(span, Format) : string.Format(Format, span.Days, span.Hours, span.Minutes, span.Seconds);
	}
}
