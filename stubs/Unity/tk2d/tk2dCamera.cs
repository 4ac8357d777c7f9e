// Stand-in for 2D Toolkit's tk2dCamera and tk2dCameraResolutionOverride: camera settings as plain values.
using System;
using UnityEngine;

[Serializable]
public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth, FitHeight }

	public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 960;
	public int nativeResolutionHeight = 640;
	[SerializeField] tk2dCameraResolutionOverride currentResolutionOverride = new tk2dCameraResolutionOverride();

	public tk2dCamera SettingsRoot
	{
		// Always this here; 2D Toolkit follows inheritSettings to the camera it copies.
		get { return this; }
	}

	public Vector2 TargetResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	public tk2dCameraResolutionOverride CurrentResolutionOverride
	{
		get { return currentResolutionOverride; }
	}
}
