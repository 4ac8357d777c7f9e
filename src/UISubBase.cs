using UnityEngine;

/// <summary>
/// A page inside a screen, shown and hidden by the screen.
/// </summary>
public class UISubBase : MonoBehaviour
{
	private void Awake() { _Awake(); }

	protected virtual void _Awake() { }
	protected virtual void _SetShow() { }
	protected virtual void _SetHide() { }

	public void Show()
	{
		_SetShow();
	}

	public void Hide()
	{
		_SetHide();
	}
}
