// Engine stand-in (UnityEngine): a particle system; the stand-in emits no particles, it only keeps whether it plays.
namespace UnityEngine {
	/// <summary>A particle system that plays between Play and Stop; the stand-in emits no particles.</summary>
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public int particleCount { get { return 0; } }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
