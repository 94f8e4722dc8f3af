// Engine stand-in (UnityEngine): a box collider, axis aligned in the stand-in.
namespace UnityEngine {
	/// <summary>A box of the given size in local units around the object's position, scaled by its lossyScale.</summary>
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>Hit when the ray's x/y lie inside the box and the box is not behind the ray's origin.</summary>
		internal override bool hitDistance(Ray iRay, out float oDistance) {
			Vector3 lScale = transform.lossyScale;
			Vector3 lPosition = transform.position;
			float lHalfX = System.Math.Abs(size.x * lScale.x) / 2, lHalfY = System.Math.Abs(size.y * lScale.y) / 2;
			float lHalfZ = System.Math.Abs(size.z * lScale.z) / 2;
			oDistance = System.Math.Max(0, lPosition.z - lHalfZ - iRay.origin.z);
			return System.Math.Abs(iRay.origin.x - lPosition.x) <= lHalfX
				&& System.Math.Abs(iRay.origin.y - lPosition.y) <= lHalfY
				&& lPosition.z + lHalfZ >= iRay.origin.z;
		}
	}
}
