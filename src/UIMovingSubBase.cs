using UnityEngine;

/// <summary>
/// A sub-panel of a screen; enabling and disabling are routed to hooks, and it has hooks for being
/// reset and refreshed.
/// </summary>
public class UIMovingSubBase : MonoBehaviour
{
	private void OnEnable() { _OnEnable(); }
	private void OnDisable() { _OnDisable(); }

	protected virtual void _OnEnable() { }
	protected virtual void _OnDisable() { }
	protected virtual void _SetReset() { }
	protected virtual void _RefreshSubUI() { }

	/// <summary>
	/// What the host screen calls: SetReset when it shows the part anew, RefreshSubUI when the
	/// data behind it changed.
	/// </summary>
	public void SetReset() { _SetReset(); }
	public void RefreshSubUI() { _RefreshSubUI(); }
}
