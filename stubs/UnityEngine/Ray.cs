// Engine stand-in (UnityEngine): a ray with an origin and a direction.
namespace UnityEngine {
	/// <summary>A half line from origin along direction.</summary>
	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 iOrigin, Vector3 iDirection) {
			origin = iOrigin;
			direction = iDirection;
		}

		public Vector3 GetPoint(float iDistance) { return origin + direction * iDistance; }
	}
}
