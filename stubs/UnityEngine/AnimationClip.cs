// Engine stand-in (UnityEngine): an animation clip; the stand-in keeps only its name and length (set by the host).
namespace UnityEngine {
	/// <summary>An animation clip of a given length in seconds (the host sets it).</summary>
	public class AnimationClip : Object {
		public float length { get; set; }
	}
}
