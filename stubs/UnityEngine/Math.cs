// Stand-in for the engine's math types (UnityEngine): vectors, colours, rectangles, Mathf and a
// seedable Random.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		public static Vector2 one {
			get { return new Vector2(1, 1); }
		}

		public static Vector2 up {
			get { return new Vector2(0, 1); }
		}

		public static Vector2 right {
			get { return new Vector2(1, 0); }
		}

		public float sqrMagnitude {
			get { return x * x + y * y; }
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) {
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator *(Vector2 a, float d) {
			return new Vector2(a.x * d, a.y * d);
		}

		/// <summary>
		/// Equality is exact here, whereas Unity's operator also counts vectors as equal when their
		/// difference has a squared length under about 1e-10.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) {
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b) {
			return !(a == b);
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3(1, 1, 1); }
		}

		public Vector3 normalized {
			get {
				var length = (float) Math.Sqrt(x * x + y * y + z * z);
				// Here any positive length is divided through, whereas Unity returns zero for
				// lengths up to 1e-5.
				return length > 0 ? new Vector3(x / length, y / length, z / length) : zero;
			}
		}

		public static Vector3 Scale(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Equality is exact here, unlike Unity, which also counts nearly equal vectors as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override string ToString() {
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public static Color white {
			get { return new Color(1, 1, 1); }
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator ==(Rect a, Rect b) {
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator !=(Rect a, Rect b) {
			return !(a == b);
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp01(t);
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0, 1);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}

		public static float Min(float a, float b) {
			return a < b ? a : b;
		}

		public static float Abs(float value) {
			return Math.Abs(value);
		}
	}

	public static class Random {
		private static System.Random _random = new System.Random();

		/// <summary>
		/// Setting the seed makes the following numbers repeat.
		/// </summary>
		public static int seed {
			set { _random = new System.Random(value); }
		}

		/// <summary>
		/// An int from min to max, max excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : _random.Next(min, max);
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max) {
			// NextDouble stays below 1, so max itself is never returned here, whereas Unity's
			// float Range can return max.
			return min + (float) _random.NextDouble() * (max - min);
		}
	}
}
