// Engine stand-in (UnityEngine): plays sound clips (silently); every Play/PlayOneShot is logged in EngineHost.AudioLog.
namespace UnityEngine {
	/// <summary>
	/// Plays clips. Nothing is heard and clips have no length, so only a looping clip is still playing after Play
	/// (until Stop); each Play/PlayOneShot appends the clip's name to EngineHost.AudioLog.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		private bool mPlaying;

		/// <summary>Playing a looping clip on an active, enabled source.</summary>
		public bool isPlaying {
			get { return mPlaying && loop && enabled && gameObject.activeInHierarchy; }
		}

		/// <summary>Plays the clip from the start.</summary>
		public void Play() {
			if(clip == null) { return; }
			mPlaying = true;
			EngineHost.AudioLog.Add(clip.name);
		}

		public void Stop() {
			mPlaying = false;
		}

		/// <summary>Plays the clip once over whatever plays, without changing clip.</summary>
		public void PlayOneShot(AudioClip iClip, float iVolumeScale = 1f) {
			if(iClip != null) { EngineHost.AudioLog.Add(iClip.name); }
		}
	}
}
