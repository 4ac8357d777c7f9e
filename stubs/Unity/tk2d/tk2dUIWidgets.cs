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

	/// <summary>Types into the input as the keyboard would; false when it is hidden or disabled.</summary>
	public bool SimulateType(string typed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		Text = typed;
		if (OnTextChange != null) OnTextChange(this);
		return true;
	}
}
