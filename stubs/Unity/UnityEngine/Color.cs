// Stand-in for UnityEngine's Color, Rect and Bounds value types.
namespace UnityEngine {
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	/// <summary>
	/// Only a size here; Unity's Bounds also has center, extents, min and max.
	/// </summary>
	public struct Bounds {
		public Vector3 size;
	}
}
