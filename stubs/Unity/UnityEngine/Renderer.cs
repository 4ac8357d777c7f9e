// Stand-in for UnityEngine's rendering types (Renderer, TextMesh, SpriteRenderer, Sprite, Material): they keep values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A component whose text a Renderer on the same object measures (TextMesh, tk2dTextMesh).
	public interface ITextSource {
		string Text { get; }
	}

	public class Renderer : Component {
		public const float CharWidth = 20;
		public const float LineHeight = 30;

		[NonSerialized] Material m_Material;

		public bool enabled { get; set; } = true;
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }

		public Material material {
			get { return m_Material ?? (m_Material = new Material()); }
			set { m_Material = value; }
		}

		public Material sharedMaterial { get { return material; } set { material = value; } }

		// The text of the object, a fixed width per character and height per line, in world units.
		public Bounds bounds {
			get {
				var size = Vector3.zero;
				foreach (Component c in m_GameObject.m_Components)
					if (c is ITextSource && !string.IsNullOrEmpty(((ITextSource)c).Text)) {
						string[] lines = ((ITextSource)c).Text.Split('\n');
						foreach (string line in lines)
							size.x = Mathf.Max(size.x, line.Length * CharWidth);
						size.y = lines.Length * LineHeight;
					}
				return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	[RequireComponent(typeof(Renderer))]
	public class TextMesh : Component, ITextSource {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1;

		string ITextSource.Text { get { return text; } }
	}

	// Art that the stand-in has not got: a blank sprite of no size.
	public class Sprite : Object {
		public Bounds bounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }
	}

	public class Material : Object {
		[NonSerialized] readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Color color { get; set; } = Color.white;

		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }

		public float GetFloat(string propertyName) {
			float value;
			m_Floats.TryGetValue(propertyName, out value);
			return value;
		}
	}
}
