// Engine stand-in (UnityEngine): the camera, orthographic with one world unit a pixel and world (0,0) at the screen centre.
namespace UnityEngine {
	/// <summary>A camera; the game's is orthographic, one world unit a screen pixel, world (0,0) at the screen centre.</summary>
	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active object tagged "MainCamera", or null.</summary>
		public static Camera main {
			get {
				foreach(Camera lCamera in FindObjectsOfType<Camera>()) {
					if(lCamera.enabled && lCamera.tag == "MainCamera") { return lCamera; }
				}
				return null;
			}
		}

		/// <summary>A ray from the screen point (pixels, origin bottom-left) into the scene along +z.</summary>
		public Ray ScreenPointToRay(Vector3 iScreenPoint) {
			return new Ray { origin = new Vector3(iScreenPoint.x - Screen.width / 2, iScreenPoint.y - Screen.height / 2, transform.position.z) };
		}

		/// <summary>The screen point (pixels) of a world position; z is the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 iWorld) {
			return new Vector3(iWorld.x + Screen.width / 2, iWorld.y + Screen.height / 2, iWorld.z - transform.position.z);
		}
	}
}
