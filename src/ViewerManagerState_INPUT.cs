/*
 * Turns single-touch gestures into flicks for ViewerManager while it is in INPUT. A touch that
 * begins records its start position and arms a 0.8 second timer, frames where it is Moved or
 * Stationary drain that timer, and Ended passes the end position to flickAction. A flick counts
 * only if it is released before the timer runs out and has moved more than 100 units. While a UI
 * window is open it takes priority, and only a downward flick acts on it by closing it.
 */
using UnityEngine;

[System.Serializable]
public class ViewerManagerState_STOP : ViewerManager_Core {}

[System.Serializable]
public class ViewerManagerState_INPUT : ViewerManager_Core
{
	private const float FLICK_DISTANCE = 100f;
	private const float FLICK_CHECK_TIME = 0.8f;

	private BRInputManager mInputManager = null;
	private Vector2 mSamplingPos = Vector2.zero;
	private float mFlickTimer = 0f;
	private bool mSamplingStart = false;
	
	public override void Enter()
	{
		if(!mInputManager) mInputManager = BRInputManager.GetInstance();
		// Shows the swipe guide only when the front viewer has a current view that allows flicking
		// back; otherwise the guide's visibility is left as it is.
		if (ViewerManager.GetInstance().getFrontViewer().getCurrentView())
		{
			GetThis().guide_SwipeDown.SetActive(ViewerManager.GetInstance().getFrontViewer().getCurrentView().getView().isFlickPrev());
		}
	}
	public override void Update()
	{
		BRInputManager.Touch lTouch;
		if(mInputManager.getTouch(out lTouch)) {
			if(lTouch.Phase == TouchPhase.Began) {
				beginSampling(lTouch.Position);
			} else if(lTouch.Phase == TouchPhase.Stationary || lTouch.Phase == TouchPhase.Moved) {
				mFlickTimer -= Time.deltaTime;
			} else if(lTouch.Phase == TouchPhase.Ended) {
				flickAction(lTouch.Position);
				mSamplingStart = false;
			}
		}
	}
	public override void Exit()
	{
	}
	
	private void beginSampling(Vector2 iSamplintStartPosition)
	{
		mSamplingPos = iSamplintStartPosition;
		mFlickTimer = FLICK_CHECK_TIME;
		mSamplingStart = true;
	}
	
	private void flickAction(Vector2 iSamplingEndPosition)
	{
		// A touch that began before this state was entered, or was held longer than 0.8 seconds,
		// is ignored.
		if(!mSamplingStart || mFlickTimer <= 0f) return;
		if(SingletonMonoBehaviour<UIWindowManager>.GetInstance().isOpen()) 
		{
			if(isFlickDown(iSamplingEndPosition)) UIWindowManager.GetInstance().close();
			return;
		}
		if(!GetThis().isChangeable()) return;
		
		// Horizontal checks come first, so a diagonal from (500,800) to (350,650) has dx -150 and
		// counts as left, not down.
		if(isFlickLeft(iSamplingEndPosition)) ViewerManager.GetInstance().getFrontViewer().flick_left();
		else if(isFlickRight(iSamplingEndPosition)) ViewerManager.GetInstance().getFrontViewer().flick_right();
		else if(isFlickDown(iSamplingEndPosition)) ViewerManager.GetInstance().getFrontViewer().flick_down();
	}
	
	private bool isFlickDown(Vector2 iSamplingEndPosition)
	{
		// Unity touch y grows upward, so a difference below -100 means the finger moved down; each
		// direction check also resets the TouchViewController count when it matches.
		float lDistance = iSamplingEndPosition.y - mSamplingPos.y;
		if(lDistance < -FLICK_DISTANCE)
		{
			TouchViewController.GetInstance().ResetCount();
			return true;
		}
		return false;
	}
	
	private bool isFlickLeft(Vector2 iSamplingEndPosition)
	{
		float lDistance = iSamplingEndPosition.x - mSamplingPos.x;
		if(lDistance < -FLICK_DISTANCE)
		{
			TouchViewController.GetInstance().ResetCount();
			return true;
		}
		return false;
	}

	private bool isFlickRight(Vector2 iSamplingEndPosition)
	{
		float lDistance = iSamplingEndPosition.x - mSamplingPos.x;
		if(lDistance > FLICK_DISTANCE)
		{
			TouchViewController.GetInstance().ResetCount();
			return true;
		}
		return false;
	}
}
