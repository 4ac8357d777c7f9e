// Stand-in for UnityEngine's Color, Rect and Bounds value types.
namespace UnityEngine {
	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ (g.GetHashCode() << 2) ^ (b.GetHashCode() >> 2) ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Bounds {
		public Vector3 center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; m_Extents = size * 0.5f; }

		public Vector3 size { get { return m_Extents * 2; } set { m_Extents = value * 0.5f; } }
		public Vector3 extents { get { return m_Extents; } set { m_Extents = value; } }
		public Vector3 min { get { return center - m_Extents; } }
		public Vector3 max { get { return center + m_Extents; } }
	}
}
