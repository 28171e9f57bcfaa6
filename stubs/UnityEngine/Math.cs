// A stand-in for the Unity engine: vectors, colours and maths, with only the members that the
// scripts and the start call.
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

		public float sqrMagnitude
		{
			get { return x * x + y * y; }
		}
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

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This stub's Quaternion has no fields, so it holds no rotation; Unity's identity is (0,
		/// 0, 0, 1).
		/// </summary>
		public static Quaternion identity = new Quaternion();
	}

	/// <summary>
	/// Only red, green and blue, so equality ignores alpha; Unity's Color also has alpha, set to 1
	/// by its three-argument constructor.
	/// </summary>
	public record struct Color(float r, float g, float b)
	{
		/// <summary>
		/// Hue, saturation and value in 0..1.
		/// </summary>
		public static Color HSVToRGB(float H, float S, float V)
		{
			float h = (H - MathF.Floor(H)) * 6;
			float c = V * S;
			float x = c * (1 - Math.Abs(h % 2 - 1));
			float m = V - c;
			switch ((int)h)
			{
				case 0: return new Color(c + m, x + m, m);
				case 1: return new Color(x + m, c + m, m);
				case 2: return new Color(m, c + m, x + m);
				case 3: return new Color(m, x + m, c + m);
				case 4: return new Color(x + m, m, c + m);
				default: return new Color(c + m, m, x + m);
			}
		}
	}

	public static class Mathf
	{
		public const float PI = MathF.PI;

		/// <summary>
		/// Math.Clamp throws when min exceeds max, while Unity's Clamp does not throw.
		/// </summary>
		public static float Clamp(float value, float min, float max)
		{
			return Math.Clamp(value, min, max);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0, 1);
		}

		public static float Pow(float f, float p)
		{
			return MathF.Pow(f, p);
		}

		public static float Sqrt(float f)
		{
			return MathF.Sqrt(f);
		}

		public static float Log(float f)
		{
			return MathF.Log(f);
		}

		public static float Sin(float f)
		{
			return MathF.Sin(f);
		}

		/// <summary>
		/// Smooth 2D gradient noise in 0..1: a pseudo-random unit gradient at each integer lattice
		/// point, blended with a quintic fade; 0.5 on the lattice points.
		/// </summary>
		public static float PerlinNoise(float x, float y)
		{
			int x0 = (int)MathF.Floor(x);
			int y0 = (int)MathF.Floor(y);
			float fx = x - x0;
			float fy = y - y0;
			float u = fade(fx);
			float bottom = lerp(gradient(x0, y0, fx, fy), gradient(x0 + 1, y0, fx - 1, fy), u);
			float top = lerp(gradient(x0, y0 + 1, fx, fy - 1), gradient(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
			return Clamp01(0.5f + lerp(bottom, top, fade(fy)));
		}

		static float fade(float t)
		{
			return t * t * t * (t * (t * 6 - 15) + 10);
		}

		static float lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		static float gradient(int ix, int iy, float dx, float dy)
		{
			uint hash = (uint)ix * 374761393u + (uint)iy * 668265263u;
			hash = (hash ^ (hash >> 13)) * 1274126177u;
			float angle = (hash ^ (hash >> 16)) / (float)uint.MaxValue * 2 * MathF.PI;
			return MathF.Cos(angle) * dx + MathF.Sin(angle) * dy;
		}
	}
}
