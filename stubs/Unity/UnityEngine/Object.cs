// Stand-in for UnityEngine.Object: names, destroyed-is-null comparison, Instantiate (a copy of the object tree), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static readonly object Skip = new object();
		static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.m_Destroyed, yNull = (object)y == null || y.m_Destroyed;
			return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }
		public override bool Equals(object o) { return o == null ? m_Destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, 0);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			if (copy.activeSelf)
				copy.Activate();
			return map[original];
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object value = CopyValue(f.GetValue(from), f.FieldType, map, depth);
					if (value != Skip)
						f.SetValue(to, value);
				}
			}
		}

		// Copies what the engine's serializer keeps; Skip for what it does not (delegates, dictionaries, plain classes).
		static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth) {
			if (type.IsValueType || type == typeof(string))
				return value;
			if (typeof(Object).IsAssignableFrom(type)) {
				Object copied;
				return value != null && map.TryGetValue((Object)value, out copied) ? copied : value;
			}
			if (value == null || typeof(Delegate).IsAssignableFrom(type) || depth > 7)
				return Skip;
			Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
			if (element != null) {
				var items = new List<object>();
				foreach (object item in (IList)value) {
					object copied = CopyValue(item, element, map, depth + 1);
					items.Add(copied == Skip ? null : copied);
				}
				IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
				for (int i = 0; i < items.Count; i++)
					if (type.IsArray)
						list[i] = items[i];
					else
						list.Add(items[i]);
				return list;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace != null && type.Namespace.StartsWith("System") || type.GetConstructor(Type.EmptyTypes) == null)
				return Skip;
			object copy = Activator.CreateInstance(value.GetType());
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) {
			if (obj)
				s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyPending(bool all) {
			foreach (KeyValuePair<Object, float> pair in s_PendingDestroy.ToArray())
				if (all || pair.Value <= Time.time) {
					s_PendingDestroy.Remove(pair);
					DestroyNow(pair.Key);
				}
		}

		/// <summary>
		/// A Transform is passed over silently here, whereas Unity refuses to destroy one and logs
		/// an error.
		/// </summary>
		internal static void DestroyNow(Object obj) {
			if (!obj)
				return;
			var go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy)
					go.Deactivate();
				go.DestroyTree();
				go.transform.SetParent(null, false);
			} else if (obj is Component && !(obj is Transform)) {
				var c = (Component)obj;
				var mb = c as MonoBehaviour;
				if (mb != null)
					mb.Disable();
				c.OnDestroyed();
				c.gameObject.m_Components.Remove(c);
			} else if (!(obj is Transform)) {
				obj.m_Destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in GameObject.s_All) {
				Component c = go.activeInHierarchy ? go.GetComponent(type) : null;
				if (c != null)
					return c;
			}
			return null;
		}
	}
}
