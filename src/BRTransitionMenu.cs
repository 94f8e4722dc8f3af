/*
 * Menu whose appearance and dismissal are driven by playing its legacy Animations forward or
 * backward under a small state machine. Awake starts every clip, caches its AnimationState and
 * enters BRING_IN. BRING_IN switches to BOOT when the clips finish. terminate reverses them and
 * enters DISMISS, which deactivates the object once they run out. Subclasses override the hook
 * methods.
 */
using UnityEngine;

public class BRTransitionMenu : BRMenu {
	public	Animation[] transitions;

	[System.SerializableAttribute]
	private class MenuFSM : BR_FSM<MenuState, BRTransitionMenu> {}
	
	public void changeState(MenuState iState) { mFSM.ChangeState(iState); }

	public virtual void bringInUpdate() {}
	public virtual void onBringInFinish() {}
	public virtual void bootUpdate() {}
	public virtual void onBootFinish() {}

	/// <summary>
	/// Clamps time to the clip length so that reverse playback starts from the end.
	/// </summary>
	public virtual void terminate() {
		foreach (AnimationState state in mTransitionStates) {
			state.time = Mathf.Min(state.time, state.length);
			state.speed = -1;
		}
		changeState(MenuState.DISMISS);
	}
	
	public virtual void onTerminateFinish() {
		this.gameObject.SetActive(false);
	}

	public virtual void onBringIn() {
		this.gameObject.SetActive(true);
		foreach (AnimationState state in mTransitionStates) {
			state.time = Mathf.Max(state.time, 0);
			state.speed = 1;
		}
	}
	
	/// <summary>
	/// Returns false as soon as any clip's time leaves 0 to length. With an empty transitions array
	/// it always returns true, so BRING_IN never reaches BOOT.
	/// </summary>
	public bool isPlayingTransitin () {
		foreach (AnimationState state in mTransitionStates) {
			if (state.time > state.length || state.time < 0) {
				return (false);
			}
		}
		return (true);
	}

	protected virtual void Awake() {
		{   mTransitionStates = null;
			// Each entry needs a clip; its state is read right after Play so time and speed can be
			// driven directly.
			mTransitionStates = new AnimationState[transitions.Length];
			for (int i = 0; i < transitions.Length; i++) {
				var tr = transitions[i];
				tr.Play();
				mTransitionStates[i] = tr[tr.clip.name];
			}
		}
		setupFSM();
		// The states are cached before this call because onBringIn, run on entering BRING_IN,
		// reads mTransitionStates.
		changeState(MenuState.BRING_IN);
	}

	protected virtual void Update() {
		mFSM.Update();
	}

	private void setupFSM() {
		// The cast holds because Init returns the same MenuFSM instance.
		mFSM = new MenuFSM().Init(this) as MenuFSM;
		mFSM.AddState(MenuState.BRING_IN, new Menu_BringIn());
		mFSM.AddState(MenuState.DISMISS, new Menu_Disimiss()); 
		mFSM.AddState(MenuState.BOOT, new Menu_Boot());
	}

	private AnimationState[] mTransitionStates;
	private MenuFSM mFSM;
}
