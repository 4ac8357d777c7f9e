/*
 * Pointing hand hint. On enable it resets, then loops a circle pulse from 0.8 to 1 scale and a
 * hand nudge of (10, -10), each taking one second per direction in yoyo. Both ignore time scale.
 * Disable kills these tweens and any on Container.
 */
using Holoville.HOTween;
using UnityEngine;

public class UIQueryDungeonsHand : AbstractDisplayBase
{
	public tk2dSprite Hand;
	
	public tk2dSprite Circle;
	
	public GameObject Container;
	
	protected override void _OnEnable()
	{
		base._OnEnable();
		// Old tweens are killed before restarting, so re-enabling never stacks loops.
		HOTween.Kill(Circle);
		HOTween.Kill(Hand.transform);
		Hand.transform.localPosition = Vector3.zero;
		Circle.scale = new Vector3(0.8f, 0.8f, 1f);
		HOTween.To(Circle, 1f, new TweenParms().UpdateType(UpdateType.TimeScaleIndependentUpdate).Loops(-1, LoopType.Yoyo).Prop("scale", new Vector3(1f, 1f, 1f)).Ease(EaseType.EaseInOutSine));
		HOTween.To(Hand.transform, 1f, new TweenParms().Prop("localPosition", new Vector3(10f, -10f, 0f)).Loops(-1, LoopType.Yoyo).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseInOutSine));
	}
	
	protected override void _OnDisable()
	{
		base._OnDisable();
		HOTween.Kill(Circle);
		HOTween.Kill(Hand.transform);
		HOTween.Kill(Container.transform);
	}
}
