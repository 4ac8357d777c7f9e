/*
 * Picks a tk2d auto-scale mode once, in Awake, by comparing two aspect ratios. With FitUI set, a
 * 4:3 target fits width and any other target fits height. Without FitUI, width is fitted when the
 * target ratio is larger than the native ratio or is 4:3, and height is fitted otherwise.
 */
using UnityEngine;


public class AdapterCamera : MonoBehaviour 
{
	
	public tk2dCamera SceneCamera;
	
	public bool FitUI = false;

	void Awake()
	{
		
		float fScreenRatioOrg = (float)SceneCamera.nativeResolutionWidth/(float)SceneCamera.nativeResolutionHeight;
		float fOrgRatio = SceneCamera.SettingsRoot.TargetResolution.x/SceneCamera.SettingsRoot.TargetResolution.y;
		
		if(FitUI)
		{
			if(Mathf.Approximately(fOrgRatio,4f/3f))
			{
				SceneCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
			}
			else
			{
				SceneCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
			}
		}
		else if(fOrgRatio > fScreenRatioOrg||Mathf.Approximately(fOrgRatio,4f/3f))
		{
			SceneCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
		else
		{
			SceneCamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		}

	}
	
}
