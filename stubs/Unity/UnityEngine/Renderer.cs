// Stand-in for UnityEngine's rendering types (Renderer, TextMesh, SpriteRenderer, Sprite, Material): they keep values and draw nothing.
using System;

namespace UnityEngine {
	// A component whose text a Renderer on the same object measures (TextMesh, tk2dTextMesh).
	public interface ITextSource {
		string Text { get; }
	}

	public class Renderer : Component {
		const float CharWidth = 20;
		const float LineHeight = 30;

		[NonSerialized] Material m_Material;

		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }

		public Material material {
			get { return m_Material ?? (m_Material = new Material()); }
		}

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
				return new Bounds { size = Vector3.Scale(size, transform.lossyScale) };
			}
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
	}

	[RequireComponent(typeof(Renderer))]
	public class TextMesh : Component, ITextSource {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;

		string ITextSource.Text { get { return text; } }
	}

	// Art that the stand-in has not got: a blank sprite of no size.
	public class Sprite : Object {
		public Bounds bounds { get { return new Bounds(); } }
	}

	// No shader reads the values.
	public class Material : Object {
		public void SetFloat(string propertyName, float value) { }
	}
}
