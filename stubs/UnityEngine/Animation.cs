// Engine stand-in (UnityEngine): the legacy Animation component (named clips played by time and speed).
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Named clip states; EngineHost advances every played state of every active Animation each frame by
	/// speed * Time.deltaTime. isPlaying while a played state's time lies within [0, length].
	/// </summary>
	public class Animation : Behaviour {
		private readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		private AnimationClip mClip;

		/// <summary>The default clip, played by Play(); it always has a state under its own name.</summary>
		public AnimationClip clip {
			get { return mClip; }
			set {
				mClip = value;
				if(value != null && !mStates.ContainsKey(value.name)) { AddClip(value, value.name); }
			}
		}

		/// <summary>The state of the named clip, or null.</summary>
		public AnimationState this[string iName] {
			get {
				AnimationState lState;
				return mStates.TryGetValue(iName, out lState) ? lState : null;
			}
		}

		public bool isPlaying {
			get {
				foreach(AnimationState lState in mStates.Values) {
					if(lState.isPlaying) { return true; }
				}
				return false;
			}
		}

		/// <summary>Adds a state for the clip under the name; the first clip added becomes the default clip.</summary>
		public void AddClip(AnimationClip iClip, string iName) {
			mStates[iName] = new AnimationState { clip = iClip };
			if(mClip == null) { mClip = iClip; }
		}

		/// <summary>Plays the default clip; false without one.</summary>
		public bool Play() {
			return mClip != null && Play(mClip.name);
		}

		/// <summary>
		/// Plays the named clip and stops the others. A state still playing goes on where it is; a stopped or
		/// finished one starts again at time 0 with speed 1. False if there is no such clip.
		/// </summary>
		public bool Play(string iName) {
			AnimationState lState = this[iName];
			if(lState == null) { return false; }
			foreach(AnimationState lOther in mStates.Values) {
				if(lOther != lState) {
					lOther.enabled = false;
					lOther.time = 0f;
				}
			}
			if(!lState.isPlaying) {
				lState.time = 0f;
				lState.speed = 1f;
				lState.enabled = true;
			}
			return true;
		}

		/// <summary>Advances the played states of every enabled Animation in the scene.</summary>
		internal static void advanceAll(float iDeltaTime) {
			foreach(Animation lAnimation in FindObjectsOfType<Animation>()) {
				if(!lAnimation.enabled) { continue; }
				foreach(AnimationState lState in lAnimation.mStates.Values) {
					if(lState.enabled) { lState.time += lState.speed * iDeltaTime; }
				}
			}
		}
	}
}
