/*
 * Destroys its GameObject once its effects have finished, checking every frame. It survives while
 * a legacy Animation plays or any child particle system is playing or still has particles.
 */
using UnityEngine;

public class BRPlayOneShot : MonoBehaviour {

	public void PlayEnd() {
		DestroyObject(gameObject);
	}

	private Animation mAnimation;
	private Animator mAnimator;

	void Awake() {
		mAnimation = animation;
		mAnimator = GetComponent<Animator>();
	}

	void Update () {
		bool isPlaying = false;
		
		// The mere presence of an Animator counts as playing, whatever its state.
		if (mAnimator != null) {
			isPlaying = true;
		}
		
		if (mAnimation != null && mAnimation.isPlaying) {
			isPlaying = true;
		}
		
		// Particles are only scanned when no animation keeps the object alive.
		if (!isPlaying) {
			ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem stt in particleSystems) {
				if (stt.isPlaying || stt.particleCount > 0) {
					isPlaying = true;
					break;
				}
			}
		}
		
		if (!isPlaying) {
			PlayEnd();
		}
	}
}
