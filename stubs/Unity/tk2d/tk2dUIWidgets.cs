// Stand-in for 2D Toolkit's tk2dUIProgressBar, tk2dUIScrollableArea and the project's tk2dUITextInputEx.
using System;
using UnityEngine;

public class tk2dUIProgressBar : MonoBehaviour
{
	[SerializeField] float percent;

	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] float percent;

	public float Value
	{
		get { return percent; }
		set { percent = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class tk2dUITextInputEx : MonoBehaviour
{
	[SerializeField] string text = "";

	public event Action<tk2dUITextInputEx> OnTextChange;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	/// <summary>Types into the input as the keyboard would; a hidden or disabled input takes nothing.</summary>
	public void SimulateType(string typed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		Text = typed;
		if (OnTextChange != null) OnTextChange(this);
	}
}
