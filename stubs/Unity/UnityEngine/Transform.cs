// Stand-in for UnityEngine.Transform: the object tree and positions.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		protected Transform() { localScale = Vector3.one; }

		public Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public Vector3 position {
			// This stub has no rotation, so the world position is the parent's position plus the
			// scaled local one; in Unity the parent's rotation applies too.
			get { return m_Parent == null ? localPosition : m_Parent.position + Vector3.Scale(m_Parent.lossyScale, localPosition); }
			set { localPosition = m_Parent == null ? value : Divide(value - m_Parent.position, m_Parent.lossyScale); }
		}

		static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public void SetParent(Transform p, bool worldPositionStays = true) {
			if (ReferenceEquals(p, m_Parent))
				return;
			Vector3 pos = position, scale = lossyScale;
			bool was = m_GameObject.activeInHierarchy;
			if (m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null)
				p.m_Children.Add(this);
			if (worldPositionStays) {
				position = pos;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
			if (was != m_GameObject.activeInHierarchy) {
				if (was)
					m_GameObject.Deactivate();
				else
					m_GameObject.Activate();
			}
		}

		public int childCount { get { return m_Children.Count; } }

		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.m_Children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }
	}
}
