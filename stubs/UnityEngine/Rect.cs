// Part of the Unity engine stand-in: 2D rectangle value type.
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float iX, float iY, float iWidth, float iHeight) { x = iX; y = iY; width = iWidth; height = iHeight; }
	}
}
