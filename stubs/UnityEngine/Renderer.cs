// Engine stand-in (UnityEngine): the base of the components that draw an object.
namespace UnityEngine {
	/// <summary>Draws its object while enabled (the stand-in draws nothing; the state is kept).</summary>
	public class Renderer : Component {
		public bool enabled = true;
	}
}
