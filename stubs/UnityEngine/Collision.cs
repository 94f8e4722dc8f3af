// Engine stand-in (UnityEngine): collision details, only passed as message parameters (the stand-in has no physics steps).
namespace UnityEngine {
	/// <summary>A 3D collision as passed to OnCollision* messages.</summary>
	public class Collision {}
}
