// Engine stand-in (UnityEngine): one finger on the screen in the current frame.
namespace UnityEngine {
	/// <summary>A finger on the screen, as Input reports it for the current frame.</summary>
	public struct Touch {
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}
}
