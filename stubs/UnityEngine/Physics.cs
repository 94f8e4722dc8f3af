// Engine stand-in (UnityEngine): ray casts against the box colliders of the scene.
namespace UnityEngine {
	/// <summary>Ray casts along +z against the colliders of active scene objects.</summary>
	public static class Physics {
		public static bool Raycast(Ray iRay, out RaycastHit oHit) {
			return Raycast(iRay, out oHit, float.PositiveInfinity);
		}

		/// <summary>
		/// Finds the nearest enabled collider on an active scene object whose box contains the ray's x/y, within
		/// iMaxDistance of the ray's origin.
		/// </summary>
		public static bool Raycast(Ray iRay, out RaycastHit oHit, float iMaxDistance) {
			oHit = new RaycastHit();
			bool lFound = false;
			foreach(Collider lCollider in Object.FindObjectsOfType<Collider>()) {
				if(!lCollider.enabled || !lCollider.gameObject.activeInHierarchy) { continue; }
				float lDistance;
				if(!lCollider.hitDistance(iRay, out lDistance) || lDistance > iMaxDistance) { continue; }
				if(!lFound || lDistance < oHit.distance) {
					oHit.collider = lCollider;
					oHit.distance = lDistance;
					oHit.point = iRay.GetPoint(lDistance);
					lFound = true;
				}
			}
			return lFound;
		}
	}
}
