// Engine stand-in (UnityEngine): the state machine animator; callers only look for its presence.
namespace UnityEngine {
	/// <summary>A state machine animator (callers only check whether one is attached).</summary>
	public class Animator : Behaviour {}
}
