// Engine stand-in (UnityEngine): the base of the colliders that Physics.Raycast hits.
namespace UnityEngine {
	/// <summary>A collider; a disabled one is not hit by ray casts.</summary>
	public class Collider : Component {
		public bool enabled = true;

		/// <summary>Whether the ray (along +z) meets this collider, and how far from its origin.</summary>
		internal virtual bool hitDistance(Ray iRay, out float oDistance) {
			oDistance = 0;
			return false;
		}
	}
}
