// Part of the Unity engine stand-in: RGBA colour value type (components 0..1).
namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;

		public Color(float iR, float iG, float iB, float iA) { r = iR; g = iG; b = iB; a = iA; }
	}
}
