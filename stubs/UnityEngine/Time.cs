// Part of the Unity engine stand-in: frame time (a fixed step per frame, scaled by timeScale).
namespace UnityEngine
{
	/// <summary>Each frame advances by EngineHost.FrameTime of unscaled time and FrameTime * timeScale of game time.</summary>
	public static class Time
	{
		internal static double sTime;
		internal static float sDeltaTime;
		internal static int sFrameCount;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => sDeltaTime;
		public static float time => (float)sTime;

		internal static void advance(float iFrameTime)
		{
			sFrameCount++;
			sDeltaTime = iFrameTime * timeScale;
			sTime += sDeltaTime;
		}

		internal static void reset()
		{
			sTime = 0;
			sDeltaTime = 0f;
			sFrameCount = 0;
			timeScale = 1f;
		}
	}
}
