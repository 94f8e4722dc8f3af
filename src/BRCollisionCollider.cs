/*
 * Relays its GameObject's 3D and 2D collision callbacks to the nearest BRCollisionHandler on
 * itself or an ancestor. This lets one handler receive collisions from many child colliders. The
 * handler is found and registered in Awake. If none exists, every callback is dropped.
 */
using UnityEngine;

public class BRCollisionCollider : MonoBehaviour {
	public void setup() {
		// Walks up from this transform, and the first handler found receives the registration.
		// Calling setup again registers this collider a second time.
		for(Transform transform = this.transform; transform != null; transform = transform.parent) {
			mController = transform.GetComponent<BRCollisionHandler>();
			if(mController != null) {
				mController.RegisterCollider(this);
				break;
			}
		}
	}

	void Awake() {
		mController = null;
		setup();
	}

	void OnCollisionEnter(Collision iCollider) {
		// With no handler found, the collision is silently ignored.
		if(mController == null) { return; }
		mController.OnCollisionEnter(iCollider);
	}

	void OnCollisionStay(Collision iCollider) {
		if(mController == null) { return; }
		mController.OnCollisionStay(iCollider);
	}
	
	void OnCollisionExit(Collision iCollider) {
		if(mController == null) { return; }
		mController.OnCollisionExit(iCollider);
	}

	void OnCollisionEnter2D(Collision2D iCollider) {
		if(mController == null) { return; }
		mController.OnCollisionEnter2D(iCollider);
	}

	void OnCollisionStay2D(Collision2D iCollider) {
		if(mController == null) { return; }
		mController.OnCollisionStay2D(iCollider);
	}
	
	void OnCollisionExit2D(Collision2D iCollider) {
		if(mController == null) { return; }
		mController.OnCollisionExit2D(iCollider);
	}

	private BRCollisionHandler mController;
}
