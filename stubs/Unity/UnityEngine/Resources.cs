// Stand-in for UnityEngine.Resources, TextAsset and AssetBundle: texts and views from Resources/, blank art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

namespace UnityEngine {
	public class TextAsset : Object {
		public TextAsset(string text) { this.text = text; }

		public string text { get; private set; }
	}

	public static class Resources {
		static readonly Dictionary<string, GameObject> s_Views = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// A view, built once from Resources/<path>.json; null for a path with no file.
		public static Object Load(string path) {
			GameObject view;
			if (!s_Views.TryGetValue(path, out view)) {
				string file = Path.Combine(Root, path + ".json");
				if (!File.Exists(file))
					return null;
				view = s_Views[path] = BuildView(Path.GetFileName(path), JsonMapper.ToObject(File.ReadAllText(file)), path);
			}
			return view;
		}

		// A text from Resources/<path>.json, or a blank sprite.
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(Sprite))
				return (T)Blank(typeof(T), Path.GetFileName(path));
			string file = Path.Combine(Root, path + ".json");
			return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
		}

		// Blank art holds nothing to unload.
		public static void UnloadAsset(Object assetToUnload) { }

		internal static void Reset() { s_Views.Clear(); }

		internal static Object Blank(Type type, string name) {
			var blank = (Object)Activator.CreateInstance(type);
			blank.name = name;
			return blank;
		}

		// A view is an asset: an object tree that is not in the scene until it is instantiated.
		static GameObject BuildView(string name, JsonData data, string path) {
			var go = new GameObject(name);
			go.m_IsAsset = true;
			Wire(go, data, typeof(GameObject), 0, path);
			return go;
		}

		// A prefab field points at an asset of its own, outside the view's tree; any other field at a child object.
		static Object Child(string name, JsonData data, Type declared, Transform parent, int depth, string path) {
			var go = new GameObject(name);
			if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
				go.m_IsAsset = true;
			else
				go.transform.SetParent(parent, false);
			return Wire(go, data, declared, depth, path + "/" + name);
		}

		static Object Wire(GameObject go, JsonData data, Type declared, int depth, string path) {
			if (data != null && data.ContainsKey("children"))
				foreach (string key in data["children"].Keys)
					Child(key, data["children"][key], typeof(GameObject), go.transform, 0, path);
			if (data != null && data.ContainsKey("active"))
				go.SetActive((bool)data["active"]);
			if (data != null && data.ContainsKey("position"))
				go.transform.localPosition = (Vector3)Value("position", data["position"], typeof(Vector3), go.transform, depth, path);
			Type type = data != null && data.ContainsKey("component") ? FindType((string)data["component"], path) : declared;
			if (type == typeof(GameObject))
				return go;
			if (type == typeof(Transform))
				return go.transform;
			Component c = go.AddComponent(type);
			JsonData fields = data != null && data.ContainsKey("fields") ? data["fields"] : null;
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
						continue;
					if (fields != null && fields.ContainsKey(f.Name))
						f.SetValue(c, Value(f.Name, fields[f.Name], f.FieldType, go.transform, 0, path));
					else if (f.GetValue(c) == null)
						f.SetValue(c, Unlisted(f.Name, f.FieldType, go.transform, depth + 1, path));
				}
			return c;
		}

		// What the editor leaves in a field the file does not list: a child object for a widget, empty arrays and strings.
		static object Unlisted(string name, Type t, Transform parent, int depth, string path) {
			if (t == typeof(string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(t);
			if (depth <= 3 && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract))
				return Child(name, null, t, parent, depth, path);
			return null;
		}

		static object Value(string name, JsonData v, Type t, Transform parent, int depth, string path) {
			if (t == typeof(Vector3))
				return new Vector3(Number(v[0]), Number(v[1]), v.Count > 2 ? Number(v[2]) : 0);
			Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (element != null) {
				IList list = t.IsArray ? (IList)Array.CreateInstance(element, v.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < v.Count; i++) {
					object item = Value(name + "[" + i + "]", v[i], element, parent, depth, path);
					if (t.IsArray)
						list[i] = item;
					else
						list.Add(item);
				}
				return list;
			}
			// A path below the object holding the field ("." is that object): a GameObject field takes the object, a component
			// field the component of its type already there, else one that is put there.
			if (v.IsString && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))) {
				foreach (string step in ((string)v).Split('/'))
					if (step != ".")
						parent = parent.Find(step) ?? (Transform)Child(step, null, typeof(Transform), parent, 4, path);
				return t == typeof(GameObject) ? (object)parent.gameObject : (object)parent.gameObject.GetComponent(t) ?? Wire(parent.gameObject, null, t, depth, path);
			}
			if (typeof(Object).IsAssignableFrom(t))
				return Child(name, v, t, parent, depth, path);
			if (t.IsEnum)
				return v.IsString ? Enum.Parse(t, (string)v) : Enum.ToObject(t, (int)v);
			if (t == typeof(string))
				return (string)v;
			if (t == typeof(bool))
				return (bool)v;
			return Convert.ChangeType(Number(v), t);
		}

		static float Number(JsonData v) {
			return v.IsDouble ? (float)(double)v : v.IsLong ? (long)v : (int)v;
		}

		static Type FindType(string name, string path) {
			Type type;
			if (!s_Types.TryGetValue(name, out type)) {
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((type = a.GetType(name)) != null)
						break;
				if (type == null || !typeof(Component).IsAssignableFrom(type))
					throw new InvalidOperationException("Resources/" + path + ": no component type " + name);
				s_Types[name] = type;
			}
			return type;
		}
	}

	public class AssetBundle : Object {
		// The stand-in has no art: every asset asked for is a blank one of the asked type.
		public Object Load(string name, Type type) { return Resources.Blank(type, name); }
		public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
	}
}
