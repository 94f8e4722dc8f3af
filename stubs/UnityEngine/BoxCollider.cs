// Engine stand-in (UnityEngine): a box collider, axis aligned in the stand-in.
namespace UnityEngine {
	/// <summary>A box given in local units (center, size), scaled by the object's lossyScale.</summary>
	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>Hit when the ray's x/y lie inside the box and the box is not behind the ray's origin.</summary>
		internal override bool hitDistance(Ray iRay, out float oDistance) {
			Vector3 lScale = transform.lossyScale;
			Vector3 lPosition = transform.position;
			float lCenterX = lPosition.x + center.x * lScale.x, lHalfX = System.Math.Abs(size.x * lScale.x) / 2;
			float lCenterY = lPosition.y + center.y * lScale.y, lHalfY = System.Math.Abs(size.y * lScale.y) / 2;
			float lCenterZ = lPosition.z + center.z * lScale.z, lHalfZ = System.Math.Abs(size.z * lScale.z) / 2;
			oDistance = System.Math.Max(0, lCenterZ - lHalfZ - iRay.origin.z);
			return System.Math.Abs(iRay.origin.x - lCenterX) <= lHalfX
				&& System.Math.Abs(iRay.origin.y - lCenterY) <= lHalfY
				&& lCenterZ + lHalfZ >= iRay.origin.z;
		}
	}
}
