// Stand-in for HOTween's TweenParms, its enums and TweenDelegate (Holoville.HOTween).
using System.Collections.Generic;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInOutSine, EaseOutQuint }

	public enum LoopType { Restart, Yoyo }

	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public class TweenParms
	{
		internal class PropData
		{
			public string name;
			public object value;
			public bool isRelative;
		}

		internal List<PropData> props = new List<PropData>();
		internal float delay;
		/// <summary>
		/// A tween that never calls Ease runs linearly here, while HOTween falls back to its
		/// defEaseType, which is EaseOutQuart unless changed.
		/// </summary>
		internal EaseType easeType;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Core.TweenDelegate.TweenCallback onComplete;

		internal TweenParms Prop(string propName, object endValue, bool isRelative)
		{
			props.Add(new PropData { name = propName, value = endValue, isRelative = isRelative });
			return this;
		}

		public TweenParms Prop(string propName, object endValue)
		{
			return Prop(propName, endValue, false);
		}

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms Loops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		// Time is never scaled here, so every update type runs alike.
		public TweenParms UpdateType(UpdateType updateType)
		{
			return this;
		}

		public TweenParms OnComplete(Core.TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}
	}
}
