// Part of the Unity engine stand-in: float math helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Abs(float v) => Math.Abs(v);
		public static int CeilToInt(float v) => (int)Math.Ceiling(v);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}
}
