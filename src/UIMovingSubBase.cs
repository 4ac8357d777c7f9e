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
}
