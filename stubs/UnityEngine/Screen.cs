// Engine stand-in (UnityEngine): the fixed screen of the stand-in player.
namespace UnityEngine {
	/// <summary>The screen size in pixels (a fixed 640 x 1136 portrait phone).</summary>
	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}
}
