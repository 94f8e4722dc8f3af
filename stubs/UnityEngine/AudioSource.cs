// Engine stand-in (UnityEngine): plays sound clips (silently); every Play/PlayOneShot is logged in EngineHost.AudioLog.
namespace UnityEngine {
	/// <summary>
	/// Plays clips in unscaled time: a looping clip until Stop, otherwise for the clip's length. Nothing is heard;
	/// each Play/PlayOneShot appends the clip's name to EngineHost.AudioLog.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		private bool mPlaying;
		private double mEnd, mOneShotEnd;

		/// <summary>Playing its clip (looping, or within the clip's length) or a one-shot, on an active, enabled source.</summary>
		public bool isPlaying {
			get {
				if(!isActiveAndEnabled) { return false; }
				return (mPlaying && (loop || Time.sUnscaledTime < mEnd)) || Time.sUnscaledTime < mOneShotEnd;
			}
		}

		/// <summary>Plays the clip from the start.</summary>
		public void Play() {
			if(clip == null) { return; }
			mPlaying = true;
			mEnd = Time.sUnscaledTime + clip.length;
			EngineHost.AudioLog.Add(clip.name);
		}

		/// <summary>Stops the clip and any one-shots.</summary>
		public void Stop() {
			mPlaying = false;
			mOneShotEnd = 0;
		}

		/// <summary>Plays the clip once over whatever plays, without changing clip.</summary>
		public void PlayOneShot(AudioClip iClip, float iVolumeScale = 1f) {
			if(iClip == null) { return; }
			mOneShotEnd = System.Math.Max(mOneShotEnd, Time.sUnscaledTime + iClip.length);
			EngineHost.AudioLog.Add(iClip.name);
		}
	}
}
