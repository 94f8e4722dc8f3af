// Engine stand-in (UnityEngine): a ray from the camera into the scene.
namespace UnityEngine {
	/// <summary>A half line from origin along +z (the only direction the stand-in's orthographic camera casts).</summary>
	public struct Ray {
		public Vector3 origin;
	}
}
