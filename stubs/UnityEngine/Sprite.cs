// Engine stand-in (UnityEngine): a sprite, a rectangle of a texture.
namespace UnityEngine {
	/// <summary>A rectangle of a texture drawn with a pivot.</summary>
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public static Sprite Create(Texture2D iTexture, Rect iRect, Vector2 iPivot, float iPixelsPerUnit = 100f) {
			Sprite lSprite = new Sprite();
			lSprite.texture = iTexture;
			lSprite.rect = iRect;
			lSprite.pivot = iPivot;
			lSprite.pixelsPerUnit = iPixelsPerUnit;
			return lSprite;
		}
	}
}
