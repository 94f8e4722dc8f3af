// Engine stand-in (UnityEngine): a sound clip; the stand-in keeps only its name and length (set by the host).
namespace UnityEngine {
	/// <summary>A sound of a given length in seconds (the host sets it).</summary>
	public class AudioClip : Object {
		public float length { get; set; }
	}
}
