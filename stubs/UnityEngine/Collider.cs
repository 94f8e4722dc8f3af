// Engine stand-in (UnityEngine): the base of the colliders that Physics.Raycast hits.
namespace UnityEngine {
	/// <summary>A collider; a disabled one is not hit by ray casts.</summary>
	public abstract class Collider : Component {
		public bool enabled = true;

		/// <summary>Whether the ray (along +z) meets this collider, and how far from its origin.</summary>
		internal abstract bool hitDistance(Ray iRay, out float oDistance);
	}
}
