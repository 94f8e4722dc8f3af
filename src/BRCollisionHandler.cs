/*
 * Base class for collision receivers fed by BRCollisionCollider. Subclasses override the empty
 * virtual callbacks and keep the list of registered colliders.
 */
using UnityEngine;
using System.Collections.Generic;

public class BRCollisionHandler : MonoBehaviour {

	public virtual void OnCollisionEnter(Collision iCollision) {}
	public virtual void OnCollisionStay(Collision iCollision) {}
	public virtual void OnCollisionExit(Collision iCollision) {}
	public virtual void OnCollisionEnter2D(Collision2D iCollision) {}
	public virtual void OnCollisionStay2D(Collision2D iCollision) {}
	public virtual void OnCollisionExit2D(Collision2D iCollision) {}

	public virtual void RegisterCollider(BRCollisionCollider iCollider) {
		// The list is created on the first registration, so it stays null for a handler with no
		// colliders. Duplicates are not filtered.
		if(mColliders == null) {
			mColliders = new List<BRCollisionCollider>();
		}
		mColliders.Add(iCollider);
	}

	protected virtual void Awake() {}

	protected List<BRCollisionCollider> mColliders;
}
