/*
 * Tap-driven button that reports to the nearest BRMenu on itself or an ancestor through
 * OnButtonActionHandler. It reports only for the one tap event matching reactionType.
 * TapBehaviour's base handling runs for every event first. The menu is looked up in Awake, can be
 * replaced with SetMenu(BRMenu), and is searched again on any matching event while none is set.
 */
using UnityEngine;

public class BRMenuButton : TapBehaviour {
	public enum ReactionType {
		TAP = 0,
		DOWN,
		UP,
		PRESS,
	}
	public ReactionType reactionType;

	public override void TapDown(ref RaycastHit hit) {
		base.TapDown(ref hit);
		if (reactionType != ReactionType.DOWN) {
			return;
		}
		
		// Retries the lookup in case a menu has appeared since Awake. If there is still none, the
		// event is logged and skipped.
		if(!mMenu) {
			SetMenu();
		}
		
		if(!mMenu) {
			Debug.Log("nothing parent menu");
			return;
		}
		
		mMenu.OnButtonActionHandler(this);
		
		Debug.Log("TapDown");
	}
	public override void TapUp(ref RaycastHit hit) 
	{
		base.TapUp(ref hit);
		if (reactionType != ReactionType.UP) {
			return;
		}
		if(!mMenu) {
			SetMenu();
		}
		
		if(!mMenu) {
			Debug.Log("nothing parent menu");
			return;
		}
		
		mMenu.OnButtonActionHandler(this);
	}

	public override void Tapped(ref RaycastHit hit) {
		base.Tapped(ref hit);
		if (reactionType != ReactionType.TAP) {
				return;
		}

		if(!mMenu) {
			SetMenu();
		}
		
		if(!mMenu) {
			Debug.Log("nothing parent menu");
			return;
		}
		
		mMenu.OnButtonActionHandler(this);
	}
	public override void TapPress(ref RaycastHit hit) 
	{
		base.TapPress(ref hit);
		if (reactionType != ReactionType.PRESS) {
			return;
		}
		
		if(!mMenu) {
			SetMenu();
		}
		
		if(!mMenu) {
			Debug.Log("nothing parent menu");
			return;
		}
		
		mMenu.OnButtonActionHandler(this);
	}

	public void SetMenu() {
		// The search includes this object and stops at the first menu found. If there is none,
		// mMenu ends null.
		for(Transform transform = this.transform; transform != null; transform = transform.parent) {
			mMenu = transform.GetComponent<BRMenu>();
			if(mMenu != null) { break; }
		}
	}

	public void SetMenu(BRMenu iMenu) {
		mMenu = iMenu;
	}

	protected override void Awake() {
		base.Awake();
		mMenu = null;
		SetMenu();
	}

	private BRMenu mMenu; 
}
