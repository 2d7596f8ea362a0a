// Stand-in for the Unity engine: the value types and maths that src/ uses.
namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up {
			get { return new Vector2 (0, 1); }
		}

		public static float Distance (Vector2 a, Vector2 b) {
			return (float) System.Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static Vector2 operator * (Vector2 a, float d) {
			return new Vector2 (a.x * d, a.y * d);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	// Nothing turns here: a rotation is only handed on.
	public struct Quaternion {
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp (Color a, Color b, float t) {
			t = System.Math.Clamp (t, 0f, 1f);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int) System.Math.Floor (f);
		}
	}

	public static class Random {
		static readonly System.Random numbers = new System.Random ();

		// The upper end is excluded.
		public static int Range (int min, int max) {
			return numbers.Next (min, max);
		}

		// Both ends are included.
		public static float Range (float min, float max) {
			return min + (max - min) * (numbers.Next (0x1000001) / (float) 0x1000000);
		}
	}
}
