// Engine stand-in (UnityEngine): what Physics.Raycast hit.
namespace UnityEngine {
	/// <summary>The collider a ray hit, and how far from the ray's origin.</summary>
	public struct RaycastHit {
		public Collider collider;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
