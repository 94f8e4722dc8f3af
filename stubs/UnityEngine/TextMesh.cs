// Engine stand-in (UnityEngine): text drawn in the scene.
namespace UnityEngine {
	/// <summary>Text drawn in the scene, in a colour.</summary>
	public class TextMesh : Component {
		public string text = "";
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}
