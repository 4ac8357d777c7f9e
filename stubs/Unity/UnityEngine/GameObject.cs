// Stand-in for UnityEngine.GameObject: components, active state, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> s_All = new List<GameObject>();

		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_DontDestroyOnLoad;
		internal bool m_IsAsset;
		bool m_ActiveSelf = true;
		readonly Transform m_Transform;

		public GameObject(string name) {
			this.name = name;
			s_All.Add(this);
			m_Transform = (Transform)AddComponentQuietly(typeof(Transform));
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy {
			get {
				Transform parent = m_Transform.m_Parent;
				return m_ActiveSelf && !m_Destroyed && (parent == null ? !m_IsAsset : parent.m_GameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value) {
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) {
				if (value)
					Activate();
				else
					Deactivate();
			}
		}

		internal void Activate() {
			foreach (Component c in m_Components.ToArray())
				c.OnActivate();
			foreach (Transform child in m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf)
					child.m_GameObject.Activate();
		}

		internal void Deactivate() {
			foreach (Component c in m_Components.ToArray())
				c.OnDeactivate();
			foreach (Transform child in m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf)
					child.m_GameObject.Deactivate();
		}

		internal void DestroyTree() {
			foreach (Component c in m_Components.ToArray())
				c.OnDestroyed();
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.DestroyTree();
			m_Destroyed = true;
			s_All.Remove(this);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(name);
			copy.m_ActiveSelf = m_ActiveSelf;
			copy.layer = layer;
			map[this] = copy;
			map[m_Transform] = copy.m_Transform;
			copy.m_Transform.m_Parent = parent;
			if (parent != null)
				parent.m_Children.Add(copy.m_Transform);
			copy.m_Transform.localPosition = m_Transform.localPosition;
			copy.m_Transform.localScale = m_Transform.localScale;
			foreach (Component c in m_Components)
				if (!(c is Transform))
					map[c] = copy.AddComponentQuietly(c.GetType());
			foreach (Transform child in m_Transform.m_Children)
				child.m_GameObject.CloneTree(copy.m_Transform, map);
			return copy;
		}

		Component AddComponentQuietly(Type type) {
			Component.s_Creating = this;
			try {
				var c = (Component)Activator.CreateInstance(type, true);
				c.m_GameObject = this;
				m_Components.Add(c);
				return c;
			} finally {
				Component.s_Creating = null;
			}
		}

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type) == null)
					AddComponent(r.m_Type);
			Component c = AddComponentQuietly(type);
			if (activeInHierarchy)
				c.OnActivate();
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			foreach (Component c in m_Components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in m_Transform.m_Children)
				if (child.m_GameObject.m_ActiveSelf)
					child.m_GameObject.Collect(found);
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
					if (c is MonoBehaviour && UnityPlayer.Send((MonoBehaviour)c, methodName, value))
						received = true;
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Compares the whole name only; Unity's Find also accepts a slash-separated path through
		/// the hierarchy, such as a/b.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in s_All)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
