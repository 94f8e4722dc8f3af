// Engine stand-in (UnityEngine): a sprite, a rectangle of a texture.
namespace UnityEngine {
	/// <summary>A rectangle of a texture (the stand-in keeps no pivot or scale: nothing is drawn).</summary>
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D iTexture, Rect iRect, Vector2 iPivot, float iPixelsPerUnit = 100f) {
			return new Sprite { texture = iTexture, rect = iRect };
		}
	}
}
