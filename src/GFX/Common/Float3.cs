using System;

namespace Snopy.GFX.Common
{
	/// <summary>
	/// A point or vector of three floats; the default value is the origin.
	/// </summary>
	public struct Float3
	{
		public float X;
		public float Y;
		public float Z;

		public Float3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float Length
		{
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		public Float3 Normalized()
		{
			float length = Length;
			return length > 0 ? this * (1 / length) : this;
		}

		public static float Dot(Float3 a, Float3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		public static Float3 Cross(Float3 a, Float3 b)
		{
			return new Float3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		/// <summary>
		/// Distance from point p to the ray origin + t * dir (dir of unit length), t >= 0.
		/// t receives the parameter of the closest point.
		/// </summary>
		public static float RayDistance(Float3 p, Float3 origin, Float3 dir, out float t)
		{
			t = Math.Max(0, Dot(p - origin, dir));
			return (origin + dir * t - p).Length;
		}

		public static Float3 operator +(Float3 a, Float3 b)
		{
			return new Float3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Float3 operator -(Float3 a, Float3 b)
		{
			return new Float3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Float3 operator *(Float3 a, float s)
		{
			return new Float3(a.X * s, a.Y * s, a.Z * s);
		}
	}
}
