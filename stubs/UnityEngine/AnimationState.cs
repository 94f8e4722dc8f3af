// Engine stand-in (UnityEngine): the playback state of one clip in an Animation.
namespace UnityEngine {
	/// <summary>
	/// One named clip of an Animation: time advances by speed each frame while enabled (it keeps going past either
	/// end; callers clamp it and play backwards with a negative speed).
	/// </summary>
	public class AnimationState {
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		/// <summary>Whether the state has been played (and not stopped since).</summary>
		public bool enabled;

		public float length { get { return clip != null ? clip.length : 0f; } }

		/// <summary>Enabled with its time inside the clip.</summary>
		internal bool isPlaying { get { return enabled && time >= 0f && time <= length; } }
	}
}
