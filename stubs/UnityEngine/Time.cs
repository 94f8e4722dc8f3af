// Part of the Unity engine stand-in: frame time (a fixed step per frame, scaled by timeScale).
namespace UnityEngine
{
	/// <summary>Each frame advances by EngineHost.FrameTime of unscaled time and FrameTime * timeScale of game time.</summary>
	public static class Time
	{
		internal static double sTime, sUnscaledTime;
		internal static float sDeltaTime, sUnscaledDeltaTime;
		internal static int sFrameCount;

		public static float timeScale { get; set; } = 1f;
		public static float deltaTime => sDeltaTime;
		public static float unscaledDeltaTime => sUnscaledDeltaTime;
		public static float time => (float)sTime;
		public static float unscaledTime => (float)sUnscaledTime;
		public static float realtimeSinceStartup => (float)sUnscaledTime;
		public static int frameCount => sFrameCount;

		internal static void advance(float iFrameTime)
		{
			sFrameCount++;
			sUnscaledDeltaTime = iFrameTime;
			sDeltaTime = iFrameTime * timeScale;
			sTime += sDeltaTime;
			sUnscaledTime += iFrameTime;
		}

		internal static void reset()
		{
			sTime = sUnscaledTime = 0;
			sDeltaTime = sUnscaledDeltaTime = 0f;
			sFrameCount = 0;
			timeScale = 1f;
		}
	}
}
