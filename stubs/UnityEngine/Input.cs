// Engine stand-in (UnityEngine): touch input set by the host (EngineHost.TouchDown/TouchMove/TouchUp).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// The touches of the current frame; mouse button 0 and mousePosition follow the first touch, as on a phone.
	/// </summary>
	public static class Input {
		internal static readonly List<Touch> sTouches = new List<Touch>();
		internal static Vector3 sMousePosition;

		public static int touchCount { get { return sTouches.Count; } }

		public static Touch GetTouch(int iIndex) { return sTouches[iIndex]; }

		public static Vector3 mousePosition { get { return sMousePosition; } }

		public static bool GetMouseButtonDown(int iButton) { return firstPhase(iButton) == TouchPhase.Began; }

		public static bool GetMouseButtonUp(int iButton) { return firstPhase(iButton) == TouchPhase.Ended; }

		private static TouchPhase? firstPhase(int iButton) {
			if(iButton != 0 || sTouches.Count == 0) { return null; }
			return sTouches[0].phase;
		}
	}
}
