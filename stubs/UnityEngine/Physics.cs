// Engine stand-in (UnityEngine): ray casts against the box colliders of the scene.
namespace UnityEngine {
	/// <summary>Ray casts along +z against the colliders of active scene objects.</summary>
	public static class Physics {
		/// <summary>Finds the nearest enabled collider on an active scene object whose box contains the ray's x/y.</summary>
		public static bool Raycast(Ray iRay, out RaycastHit oHit) {
			oHit = new RaycastHit();
			foreach(Collider lCollider in Object.FindObjectsOfType<Collider>()) {
				float lDistance;
				if(!lCollider.enabled || !lCollider.hitDistance(iRay, out lDistance)) { continue; }
				if(oHit.collider == null || lDistance < oHit.distance) {
					oHit.collider = lCollider;
					oHit.distance = lDistance;
				}
			}
			return oHit.collider != null;
		}
	}
}
