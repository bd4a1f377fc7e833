// Stand-in for the Unity engine, which cannot run here: written from what the scripts in src/ call,
// not from the engine's code. This file: vectors, rotation, colour, rectangles, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }

		public float sqrMagnitude { get { return x * x + y * y; } }

		public Vector2 normalized {
			get {
				float length = (float)Math.Sqrt(sqrMagnitude);
				// Only an exact zero length gives the zero vector here, unlike Unity, which also
				// returns zero for a vector too short to normalize.
				return length == 0 ? new Vector2(0, 0) : this / length;
			}
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized {
			get {
				float length = (float)Math.Sqrt(sqrMagnitude);
				return length == 0 ? zero : this / length;
			}
		}

		/// <summary>t is clamped to [0, 1].</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	/// <summary>A rotation; the stand-in only rotates about z, as a 2D game does.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		internal static Quaternion AboutZ(float degrees)
		{
			double half = degrees * Math.PI / 360;
			return new Quaternion { z = (float)Math.Sin(half), w = (float)Math.Cos(half) };
		}

		internal Vector3 eulerAngles {
			// The angle can come out negative, anywhere between -360 and 360, unlike Unity, whose
			// eulerAngles lie within 0 to 360.
			get { return new Vector3(0, 0, (float)(Math.Atan2(z, w) * 360 / Math.PI)); }
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Round(float f) { return (float)Math.Round(f); }

		/// <summary>1 for zero and above, -1 below.</summary>
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>max excluded.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			// This never returns max, unlike Unity's float Range, which includes max.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}
}
