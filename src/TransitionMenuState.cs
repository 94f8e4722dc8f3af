/*
 * State classes for BRTransitionMenu's state machine, each caching the menu in Enter and calling
 * its hooks from Update. BringIn moves to BOOT once the transitions finish. Dismiss calls
 * onTerminateFinish once they finish. Boot calls bootUpdate every frame. Menu_Core narrows GetThis
 * to BRTransitionMenu.
 */
using UnityEngine;

[System.Serializable]
public class Menu_Core : BR_FSMState<MenuState, BRTransitionMenu> {
	protected new BRTransitionMenu GetThis() { return base.GetThis(); }
}

[System.Serializable]
public class Menu_BringIn: Menu_Core {

	private BRTransitionMenu mThis;

	public override void Enter() {
		mThis = GetThis();
		mThis.onBringIn();
	}
	
	public override void Update() {
		mThis.bringInUpdate();
		if (!(mThis.isPlayingTransitin())) {
			// changeState runs first, so onBringInFinish sees BOOT as current, with Boot's Enter
			// already done.
			mThis.changeState(MenuState.BOOT);
			mThis.onBringInFinish();
		}
	}
}

[System.Serializable]
public class Menu_Disimiss : Menu_Core {
	private BRTransitionMenu mThis;

	public override void Enter() {
		mThis = GetThis();
	}
	
	public override void Update() {
		// Once the base onTerminateFinish deactivates the object, the menu's Update stops, and no
		// further frames reach this state.
		if (!mThis.isPlayingTransitin()) {
			mThis.onTerminateFinish();
		}
	}
}

[System.Serializable]
public class Menu_Boot : Menu_Core {
	private BRTransitionMenu mThis;

	public override void Enter() {
		mThis = GetThis();
	}
	
	public override void Update() {
		mThis.bootUpdate();
	}
}
