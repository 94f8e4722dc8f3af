// Engine stand-in (UnityEngine): the phase of a touch on the screen.
namespace UnityEngine {
	/// <summary>The state of a touch in the current frame.</summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
