// Stand-in for the Unity engine (not Unity): value types, math and enums that src/ uses.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
		/// <summary>
		/// Prints each float in full, while Unity's Vector2, Vector3 and Rect round their numbers
		/// to a fixed count of decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	/// <summary>Only rotations about the three axes in Euler form are kept.</summary>
	public struct Quaternion {
		Vector3 euler;
		public static Quaternion Euler(float x, float y, float z) {
			Quaternion q = new Quaternion();
			q.euler = new Vector3(Wrap(x), Wrap(y), Wrap(z));
			return q;
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		public Vector3 eulerAngles { get { return euler; } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	/// <summary>The GUI matrix as a 2D affine map: x' = m00 x + m01 y + m03, y' = m10 x + m11 y + m13.</summary>
	public struct Matrix4x4 {
		internal float m00, m01, m03, m10, m11, m13;
		internal static Matrix4x4 identity { get { Matrix4x4 m = new Matrix4x4(); m.m00 = m.m11 = 1; return m; } }
		internal static Matrix4x4 Affine(float a, float b, float tx, float c, float d, float ty) {
			Matrix4x4 m = new Matrix4x4(); m.m00 = a; m.m01 = b; m.m03 = tx; m.m10 = c; m.m11 = d; m.m13 = ty; return m;
		}
		public static Matrix4x4 operator *(Matrix4x4 p, Matrix4x4 q) {
			return Affine(p.m00 * q.m00 + p.m01 * q.m10, p.m00 * q.m01 + p.m01 * q.m11, p.m00 * q.m03 + p.m01 * q.m13 + p.m03,
			              p.m10 * q.m00 + p.m11 * q.m10, p.m10 * q.m01 + p.m11 * q.m11, p.m10 * q.m03 + p.m11 * q.m13 + p.m13);
		}
		internal Vector2 Apply(Vector2 v) { return new Vector2(m00 * v.x + m01 * v.y + m03, m10 * v.x + m11 * v.y + m13); }
		internal Matrix4x4 Inverse() {
			float det = m00 * m11 - m01 * m10;
			if (det == 0) return identity;
			float a = m11 / det, b = -m01 / det, c = -m10 / det, d = m00 / det;
			return Affine(a, b, -(a * m03 + b * m13), c, d, -(c * m03 + d * m13));
		}
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : (v > max ? max : v); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public static class Random {
		static System.Random rnd = new System.Random();
		/// <summary>max is exclusive; an empty or reversed range gives min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, Repaint = 7, Layout = 8, Used = 12 }
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }
}
