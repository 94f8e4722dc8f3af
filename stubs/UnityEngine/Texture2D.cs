// Engine stand-in (UnityEngine): a texture, only its size (no pixels in the stand-in).
namespace UnityEngine {
	/// <summary>A texture of a given size in pixels.</summary>
	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int iWidth, int iHeight) {
			width = iWidth;
			height = iHeight;
		}
	}
}
