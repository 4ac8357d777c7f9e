using UnityEngine;

/// <summary>
/// A display part whose enabling and disabling are routed to hooks.
/// </summary>
public abstract class AbstractDisplayBase : MonoBehaviour
{
	private void OnEnable() { _OnEnable(); }
	private void OnDisable() { _OnDisable(); }

	protected virtual void _OnEnable() { }
	protected virtual void _OnDisable() { }
}
