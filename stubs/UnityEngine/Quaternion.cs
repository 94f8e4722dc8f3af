// Part of the Unity engine stand-in: rotation value type (Euler order: z, then x, then y, in degrees).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float iX, float iY, float iZ, float iW) { x = iX; y = iY; z = iZ; w = iW; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>The rotation by iAngle degrees about a unit axis.</summary>
		static Quaternion angleAxis(float iAngle, Vector3 iAxis)
		{
			float h = iAngle * (MathF.PI / 180f) * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(iAxis.x * s, iAxis.y * s, iAxis.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float iX, float iY, float iZ)
			=> angleAxis(iY, new Vector3(0f, 1f, 0f)) * angleAxis(iX, new Vector3(1f, 0f, 0f)) * angleAxis(iZ, new Vector3(0f, 0f, 1f));

		public Vector3 eulerAngles
		{
			get
			{
				// Rotation matrix entries for R = Ry * Rx * Rz.
				float r12 = 2f * (y * z - w * x), r02 = 2f * (x * z + w * y), r22 = 1f - 2f * (x * x + y * y);
				float r10 = 2f * (x * y + w * z), r11 = 1f - 2f * (x * x + z * z);
				float ex = (float)Math.Asin(Math.Clamp(-r12, -1f, 1f)), ey, ez;
				if (Math.Abs(r12) < 0.99999f) { ey = (float)Math.Atan2(r02, r22); ez = (float)Math.Atan2(r10, r11); }
				else { ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)); ez = 0f; }
				return new Vector3(norm(ex), norm(ey), norm(ez));
			}
		}

		static float norm(float iRad)
		{
			float d = iRad * (180f / MathF.PI);
			// The angles are rounded to four decimal places here, which Unity does not do; as in
			// Unity, they stay in the range [0, 360).
			d = (float)Math.Round(d, 4);
			if (d < 0f) d += 360f;
			return d >= 360f ? d - 360f : d;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}
}
