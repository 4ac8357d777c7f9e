// Stand-in for UnityEngine.MonoBehaviour: the engine's messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();

		[NonSerialized] internal bool m_Awoken;
		[NonSerialized] internal bool m_Live;
		[NonSerialized] internal bool m_Started;
		[NonSerialized] readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		[NonSerialized] readonly List<Invocation> m_Invokes = new List<Invocation>();

		class Invocation {
			public string m_Method;
			public float m_Time;
			public float m_Repeat;
		}

		public MonoBehaviour() { s_All.Add(this); }

		internal override void OnActivate() {
			if (!m_Awoken) {
				m_Awoken = true;
				UnityPlayer.Send(this, "Awake");
			}
			if (enabled && !m_Live && !m_Destroyed && m_GameObject.activeInHierarchy) {
				m_Live = true;
				UnityPlayer.Send(this, "OnEnable");
			}
		}

		internal override void OnDeactivate() {
			if (!m_GameObject.activeInHierarchy)
				m_Coroutines.Clear();
			Disable();
		}

		internal void Disable() {
			if (m_Live) {
				m_Live = false;
				UnityPlayer.Send(this, "OnDisable");
			}
		}

		internal override void OnDestroyed() {
			if (m_Awoken)
				UnityPlayer.Send(this, "OnDestroy");
			base.OnDestroyed();
			m_Live = false;
			m_Coroutines.Clear();
			m_Invokes.Clear();
			s_All.Remove(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!m_GameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(routine);
			m_Coroutines.Add(c);
			c.Step();
			if (c.m_Done)
				m_Coroutines.Remove(c);
			return c;
		}

		public void StopAllCoroutines() {
			m_Coroutines.Clear();
		}

		internal void RunCoroutines() {
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (!m_Destroyed && m_Coroutines.Contains(c) && c.Ready) {
					c.Step();
					if (c.m_Done)
						m_Coroutines.Remove(c);
				}
		}

		public void Invoke(string methodName, float time) {
			m_Invokes.Add(new Invocation { m_Method = methodName, m_Time = Time.time + time, m_Repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			m_Invokes.Add(new Invocation { m_Method = methodName, m_Time = Time.time + time, m_Repeat = repeatRate });
		}

		internal void RunInvokes() {
			foreach (Invocation i in m_Invokes.ToArray()) {
				if (m_Destroyed || Time.time < i.m_Time)
					continue;
				i.m_Time += i.m_Repeat;
				if (i.m_Repeat < 0)
					m_Invokes.Remove(i);
				UnityPlayer.Send(this, i.m_Method);
			}
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine {
		readonly IEnumerator m_Routine;
		internal bool m_Done;
		float m_WakeTime;
		int m_Frame;

		internal Coroutine(IEnumerator routine) { m_Routine = routine; }

		internal bool Ready { get { return Time.frameCount > m_Frame && Time.time >= m_WakeTime; } }

		internal void Step() {
			m_Frame = Time.frameCount;
			try {
				m_Done = !m_Routine.MoveNext();
			} catch (Exception ex) {
				UnityPlayer.LogException(ex);
				m_Done = true;
			}
			// Only WaitForSeconds delays a step here; any other yielded value, a Coroutine
			// included, resumes on the next frame, while Unity waits for a yielded Coroutine to
			// finish.
			if (!m_Done && m_Routine.Current is WaitForSeconds)
				m_WakeTime = Time.time + ((WaitForSeconds)m_Routine.Current).m_Seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type m_Type;

		public RequireComponent(Type type) { m_Type = type; }
	}
}
