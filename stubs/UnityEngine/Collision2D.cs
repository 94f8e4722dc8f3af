// Engine stand-in (UnityEngine): 2D collision details, only passed as message parameters (the stand-in has no physics steps).
namespace UnityEngine {
	/// <summary>A 2D collision as passed to OnCollision*2D messages.</summary>
	public class Collision2D {}
}
