// Engine stand-in (UnityEngine): a sound clip; the stand-in keeps only its name.
namespace UnityEngine {
	/// <summary>A sound (no samples and no length in the stand-in).</summary>
	public class AudioClip : Object {}
}
