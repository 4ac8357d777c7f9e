// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part of a GameObject.
using System;

namespace UnityEngine {
	public class Component : Object {
		[ThreadStatic] internal static GameObject s_Creating;

		[NonSerialized] internal GameObject m_GameObject;

		/// <summary>
		/// Unity makes components only through AddComponent; here the constructor takes its
		/// GameObject from the thread-static s_Creating, so one built while that is null has none.
		/// </summary>
		public Component() { m_GameObject = s_Creating; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() {
			T[] found = m_GameObject.GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.m_Parent) {
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }

		internal virtual void OnActivate() { }
		internal virtual void OnDeactivate() { }
		internal virtual void OnDestroyed() { m_Destroyed = true; }
	}

	public class Behaviour : Component {
		bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_GameObject.activeInHierarchy) {
					if (value)
						OnActivate();
					else
						OnDeactivate();
				}
			}
		}
	}
}
