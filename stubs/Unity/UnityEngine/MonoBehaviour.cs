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

		public void StopCoroutine(IEnumerator routine) { m_Coroutines.RemoveAll(c => c.m_Routine == routine); }
		public void StopCoroutine(Coroutine routine) { m_Coroutines.Remove(routine); }
		public void StopAllCoroutines() { m_Coroutines.Clear(); }

		internal void RunCoroutines() {
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (!m_Destroyed && m_Coroutines.Contains(c) && c.Ready) {
					c.Step();
					if (c.m_Done)
						m_Coroutines.Remove(c);
				}
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			m_Invokes.Add(new Invocation { m_Method = methodName, m_Time = Time.time + time, m_Repeat = repeatRate });
		}

		public void CancelInvoke() { m_Invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_Invokes.RemoveAll(i => i.m_Method == methodName); }
		public bool IsInvoking() { return m_Invokes.Count > 0; }
		public bool IsInvoking(string methodName) { return m_Invokes.Exists(i => i.m_Method == methodName); }

		internal void RunInvokes() {
			foreach (Invocation i in m_Invokes.ToArray()) {
				if (m_Destroyed || !m_Invokes.Contains(i) || Time.time < i.m_Time)
					continue;
				if (i.m_Repeat > 0)
					i.m_Time += i.m_Repeat;
				else
					m_Invokes.Remove(i);
				UnityPlayer.Send(this, i.m_Method);
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		float m_WakeTime;
		int m_Frame;
		Coroutine m_Wait;

		internal Coroutine(IEnumerator routine) {
			m_Routine = routine;
			m_Stack.Push(routine);
		}

		internal bool Ready { get { return Time.frameCount > m_Frame && Time.time >= m_WakeTime && (m_Wait == null || m_Wait.m_Done); } }

		internal void Step() {
			m_Frame = Time.frameCount;
			m_Wait = null;
			while (m_Stack.Count > 0) {
				IEnumerator e = m_Stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception ex) {
					UnityPlayer.LogException(ex);
					break;
				}
				if (!more) {
					m_Stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator) {
					m_Stack.Push((IEnumerator)e.Current);
					continue;
				}
				if (e.Current is WaitForSeconds)
					m_WakeTime = Time.time + ((WaitForSeconds)e.Current).m_Seconds;
				m_Wait = e.Current as Coroutine;
				return;
			}
			m_Done = true;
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
