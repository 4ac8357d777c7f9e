// Stand-in for 2D Toolkit's tk2dUIToggleButton and tk2dUIToggleButtonGroup.
using System;
using UnityEngine;

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
	[SerializeField] bool isOn = true;
	[NonSerialized] internal bool m_bInToggleGroup;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		// Only the flag and OnToggle change here; in tk2d the setter also shows its on-state or
		// off-state object, and this stub has neither.
		set
		{
			if (isOn != value)
			{
				isOn = value;
				if (OnToggle != null) OnToggle(this);
			}
		}
	}

	void OnEnable()
	{
		if (uiItem) uiItem.OnClick += ButtonClick;
	}

	void OnDisable()
	{
		if (uiItem) uiItem.OnClick -= ButtonClick;
	}

	/// <summary>A button in a group cannot be clicked off; another one's selection turns it off.</summary>
	void ButtonClick()
	{
		if (!m_bInToggleGroup || !isOn) IsOn = !isOn;
	}
}

public class tk2dUIToggleButtonGroup : MonoBehaviour
{
	[SerializeField] tk2dUIToggleButton[] toggleBtns = new tk2dUIToggleButton[0];
	[SerializeField] int selectedIndex;

	public event Action<tk2dUIToggleButtonGroup> OnChange;

	public tk2dUIToggleButton[] ToggleBtns
	{
		get { return toggleBtns; }
	}

	public tk2dUIToggleButton SelectedToggleButton
	{
		get { return selectedIndex >= 0 && selectedIndex < toggleBtns.Length ? toggleBtns[selectedIndex] : null; }
	}

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			if (selectedIndex != value)
			{
				selectedIndex = value;
				SetToggleButtons();
				if (OnChange != null) OnChange(this);
			}
		}
	}

	void Awake()
	{
		foreach (tk2dUIToggleButton toggleBtn in toggleBtns)
		{
			toggleBtn.m_bInToggleGroup = true;
			toggleBtn.OnToggle += ButtonToggle;
		}
		SetToggleButtons();
	}

	void SetToggleButtons()
	{
		for (int i = 0; i < toggleBtns.Length; i++)
		{
			toggleBtns[i].IsOn = i == selectedIndex;
		}
	}

	void ButtonToggle(tk2dUIToggleButton toggleBtn)
	{
		if (toggleBtn.IsOn) SelectedIndex = Array.IndexOf(toggleBtns, toggleBtn);
	}
}
