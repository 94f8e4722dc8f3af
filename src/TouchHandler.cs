using UnityEngine;

/// <summary>
/// Turns the first touch into taps on the TapBehaviour under it: the finger going down on it
/// (TapDown), staying on it (TapPress each frame), sliding off it (TapPressCancel, then nothing
/// more for that touch), and coming up (TapUp, and Tapped when still over it). ViewerManager
/// disables it while views change.
/// </summary>
public class TouchHandler : SingletonMonoBehaviour<TouchHandler>
{
	private BRInputManager mInputManager;
	private TapBehaviour mTarget;

	protected override void Initialize()
	{
		mInputManager = SingletonMonoBehaviour<BRInputManager>.GetInstance();
	}

	private void Update()
	{
		BRInputManager.Touch lTouch;
		if (!mInputManager.getTouch(out lTouch)) {
			mTarget = null;
			return;
		}

		RaycastHit lHit;
		TapBehaviour lHitTarget = null;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(lTouch.Position.x, lTouch.Position.y, 0f)), out lHit)) {
			lHitTarget = lHit.collider.GetComponent<TapBehaviour>();
		}

		if (lTouch.Phase == TouchPhase.Began) {
			mTarget = lHitTarget;
			if (mTarget) {
				mTarget.TapDown(ref lHit);
			}
			return;
		}

		// A target destroyed or hidden since the touch began gets nothing more.
		if (!mTarget || !mTarget.gameObject.activeInHierarchy) {
			mTarget = null;
			return;
		}

		TapBehaviour lTarget = mTarget;
		if (lTouch.Phase == TouchPhase.Ended) {
			mTarget = null;
			lTarget.TapUp(ref lHit);
			if (lHitTarget == lTarget) {
				lTarget.Tapped(ref lHit);
			}
		} else if (lHitTarget != lTarget) {
			mTarget = null;
			lTarget.TapPressCancel(ref lHit);
		} else {
			lTarget.TapPress(ref lHit);
		}
	}
}
