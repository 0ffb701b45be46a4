// Stand-in for the Unity engine's value types: Vector2, Vector3, Quaternion, Color, Rect, Mathf, Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>The rotation b followed by a (the Hamilton product).</summary>
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n < 1e-6f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed) { source = new System.Random(seed); }

		/// <summary>min to max-1; min when max is not above min.</summary>
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }

		/// <summary>min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (source.Next(0, (1 << 24) + 1) / (float)(1 << 24)); }
	}
}
