// Stand-in for HOTween (Holoville.HOTween): a small tween runner ticked by UnityPlayer.Frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		object _Target;
		float _Duration;
		TweenParms _Parms;
		float _Elapsed;
		MemberInfo[] _Members;
		float[][] _From, _To;
		internal bool m_bKilled;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			_Target = target;
			_Duration = duration;
			_Parms = parms;
		}

		internal object Target { get { return _Target; } }

		internal bool TargetDestroyed
		{
			get { UnityEngine.Object obj = _Target as UnityEngine.Object; return (object)obj != null && obj == null; }
		}

		void Startup()
		{
			int count = _Parms.props.Count;
			_Members = new MemberInfo[count];
			_From = new float[count][];
			_To = new float[count][];
			for (int i = 0; i < count; i++)
			{
				TweenParms.PropData prop = _Parms.props[i];
				Type type = _Target.GetType();
				_Members[i] = (MemberInfo)type.GetProperty(prop.name) ?? type.GetField(prop.name);
				_From[i] = ToFloats(GetValue(_Members[i]));
				_To[i] = ToFloats(prop.value);
				if (prop.isRelative)
				{
					for (int k = 0; k < _To[i].Length; k++) _To[i][k] += _From[i][k];
				}
			}
		}

		/// <summary>Advances the tween; true once its last loop has ended.</summary>
		internal bool Update(float dt)
		{
			_Elapsed += dt;
			float time = _Elapsed - _Parms.delay;
			if (time < 0) return false;
			if (_Members == null) Startup();

			int loops = Math.Max(_Parms.loops, 1);
			int loop = _Duration > 0 ? (int)(time / _Duration) : loops;
			bool complete = _Parms.loops >= 0 && loop >= loops;
			float pos = complete ? 1f : (time - loop * _Duration) / _Duration;
			if (complete) loop = loops - 1;
			if (_Parms.loopType == LoopType.Yoyo && loop % 2 == 1) pos = 1f - pos;
			pos = Ease(_Parms.easeType, pos);

			for (int i = 0; i < _Members.Length; i++)
			{
				float[] value = new float[_From[i].Length];
				for (int k = 0; k < value.Length; k++) value[k] = _From[i][k] + (_To[i][k] - _From[i][k]) * pos;
				SetValue(_Members[i], value);
			}
			if (complete && _Parms.onComplete != null) _Parms.onComplete();
			return complete;
		}

		static float Ease(EaseType ease, float t)
		{
			switch (ease)
			{
			case EaseType.EaseInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
			case EaseType.EaseOutQuint: return 1f - (float)Math.Pow(1f - t, 5);
			default: return t;
			}
		}

		object GetValue(MemberInfo member)
		{
			PropertyInfo property = member as PropertyInfo;
			return property != null ? property.GetValue(_Target, null) : ((FieldInfo)member).GetValue(_Target);
		}

		void SetValue(MemberInfo member, float[] f)
		{
			PropertyInfo property = member as PropertyInfo;
			Type type = property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
			object value;
			if (type == typeof(float)) value = f[0];
			else if (type == typeof(Vector3)) value = new Vector3(f[0], f[1], f[2]);
			else if (type == typeof(Color)) value = new Color(f[0], f[1], f[2], f[3]);
			else value = new Rect(f[0], f[1], f[2], f[3]);
			if (property != null) property.SetValue(_Target, value, null);
			else ((FieldInfo)member).SetValue(_Target, value);
		}

		/// <summary>
		/// Only float, Vector3, Color and Rect values are handled here, and any other value is cast
		/// as a Rect, while HOTween also tweens types such as int, Vector2 and Quaternion.
		/// </summary>
		static float[] ToFloats(object value)
		{
			if (value is float) return new float[] { (float)value };
			if (value is Vector3) { Vector3 v = (Vector3)value; return new float[] { v.x, v.y, v.z }; }
			if (value is Color) { Color c = (Color)value; return new float[] { c.r, c.g, c.b, c.a }; }
			Rect r = (Rect)value;
			return new float[] { r.x, r.y, r.width, r.height };
		}
	}

	public static class HOTween
	{
		public static UpdateType defUpdateType = UpdateType.Update;

		static List<Tweener> _Tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Tweener tweener = new Tweener(target, duration, parms);
			_Tweens.Add(tweener);
			return tweener;
		}

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, string propName, object endValue, bool isRelative, EaseType easeType, float delay)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue, isRelative).Ease(easeType).Delay(delay));
		}

		public static int Kill(object target)
		{
			int count = 0;
			for (int i = _Tweens.Count - 1; i >= 0; i--)
			{
				if (_Tweens[i].Target == target)
				{
					_Tweens[i].m_bKilled = true;
					_Tweens.RemoveAt(i);
					count++;
				}
			}
			return count;
		}

		/// <summary>Called once a frame by the engine's loop.</summary>
		internal static void Tick(float dt)
		{
			foreach (Tweener tweener in _Tweens.ToArray())
			{
				if (tweener.m_bKilled) continue;
				if (tweener.TargetDestroyed || tweener.Update(dt))
				{
					tweener.m_bKilled = true;
					_Tweens.Remove(tweener);
				}
			}
		}
	}
}
