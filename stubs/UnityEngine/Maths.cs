// A plain stand-in for the Unity engine, not Unity itself: the vector maths that the scripts use,
// handed on to System.Numerics.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return N.Vector3.Distance(a.n, b.n);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.n * d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		internal static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

		/// <summary>Turns +Z onto the direction, with Y up; a zero direction gives no turn.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.n == N.Vector3.Zero)
				return identity;
			N.Vector3 d = N.Vector3.Normalize(forward.n);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(d.X, d.Z), -MathF.Asin(d.Y), 0) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)) };
		}
	}
}
