/*
 * Creates a GameObject named after T, optionally kept across scene loads, and returns the added T.
 */
using UnityEngine;

namespace sydaLio
{
	public class Framework
	{
		public static T CreateComponent<T>(bool keep) where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			if (keep)
				Object.DontDestroyOnLoad(go);
			return go.AddComponent<T>();
		}
	}
}
