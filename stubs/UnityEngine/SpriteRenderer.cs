// Engine stand-in (UnityEngine): draws a sprite tinted by a colour.
namespace UnityEngine {
	/// <summary>Draws its sprite tinted by color (white by default).</summary>
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}
