/*
 * Rebuilds Unity touch input each frame into TOUCH_MAX fixed slots, indexed by finger id through a
 * dictionary. It computes its own phase and delta for each touch. Update first clears the per-slot
 * frame flags, then feeds each Input touch into its slot. A new finger claims a free slot. Finally
 * lateUpdate ends touches that were not reported, and fingers whose slots are freed leave the
 * dictionary. Queries read the slots by active index or by finger id.
 */
using UnityEngine;
using System.Collections.Generic;

public class BRInputManager : SingletonMonoBehaviour<BRInputManager> {
	public struct Touch {
		public Touch(int iFingerID, TouchPhase iPhase, Vector2 iPosition, Vector2 iDeltaPosition) {
			this.FingerID = iFingerID;
			this.Phase = iPhase;
			this.Position = iPosition;
			this.DeltaPosition = iDeltaPosition;
		}
		public int FingerID;
		public TouchPhase Phase;
		public Vector2 Position;
		public Vector2 DeltaPosition;
		
		public static readonly Touch DEFAULT = new Touch(-1, TouchPhase.Canceled, Vector2.zero, Vector2.zero);
	}

	public const int TOUCH_MAX = 5;

	/// <summary>
	/// One touch slot. It accepts at most one update per frame and holds the touch until two frames
	/// after input stops.
	/// </summary>
	private class TouchState {
		public TouchState() {
			mIsUpdate = false;
			mIsTouch = false;

			mTouch = Touch.DEFAULT;
		}

		public int getFingerID() {
			return (mTouch.FingerID);
		}

		public bool isTouch() {
			return (mIsTouch);
		}

		public bool getTouch(out Touch oTouch) {
			oTouch = mTouch;
			return (mIsTouch);
		}

		public void setIsUpdate(bool iIs) {
			this.mIsUpdate = iIs;
		}
		
		/// <summary>
		/// The first update marks the touch Began with zero delta, whatever phase Unity reported. A
		/// different finger id on an occupied slot is ignored.
		/// </summary>
		public void update(Touch iTouch) {
			if(mIsUpdate) { return; }
			
			if(!mIsTouch) {
				mIsTouch = true;
				mTouch = iTouch;
				mTouch.Phase = TouchPhase.Began;
				mTouch.DeltaPosition = Vector2.zero;
			} else if(iTouch.FingerID == mTouch.FingerID) {
				// The delta comes from the stored position rather than Unity's deltaPosition, and
				// a zero delta yields Stationary.
				mTouch.DeltaPosition = iTouch.Position - mTouch.Position;
				mTouch.Position = iTouch.Position;
				if(iTouch.Phase == TouchPhase.Ended) {
					mTouch.Phase = TouchPhase.Ended;
				} else if(mTouch.DeltaPosition == Vector2.zero) {
					mTouch.Phase = TouchPhase.Stationary;
				} else {
					mTouch.Phase = TouchPhase.Moved;
				}
			} else {
				return;
			}
			this.mIsUpdate = true;
		}
		
		/// <summary>
		/// Trace: if Unity reports Ended in frame N, update stores it and this does nothing. In
		/// frame N+1 no update arrives, so the slot is freed and false is returned. A touch that
		/// simply vanishes is first set to Ended here for one frame.
		/// </summary>
		public bool lateUpdate() {
			if(!mIsUpdate && mIsTouch) {
				if(mTouch.Phase == TouchPhase.Ended) {
					mIsTouch = false;
					int fingerID = mTouch.FingerID;
					mTouch = Touch.DEFAULT;
					// Keeps the finger id so Update can still read the dictionary key to remove.
					mTouch.FingerID = fingerID;
				} else {
					mTouch.Phase = TouchPhase.Ended;
					mTouch.DeltaPosition = Vector2.zero;
				}
			}
			return (mIsTouch);
		}

		private bool mIsUpdate;
		private bool mIsTouch;
		private Touch mTouch;
	}

	/// <summary>
	/// The count includes touches in their Ended frame.
	/// </summary>
	public int getTouchCount() {
		return (mTouchStateDictionary.Count);
	}
	
	public bool getTouch(out Touch oTouch) {
		return (getTouch(out oTouch, 0));
	}
	
	/// <summary>
	/// The index counts only active slots, in slot order. Example: if slots 0 and 2 are active,
	/// index 1 returns slot 2. An index past the active count gives DEFAULT and false.
	/// </summary>
	public bool getTouch(out Touch oTouch, int iIndex) {
		int i = 0;
		for(; i < TOUCH_MAX; ++i) {
			if(mTouchStates[i].isTouch()) {
				if(iIndex == 0) { break; }
				--iIndex;
			}
		}
		
		if(i < TOUCH_MAX) {
			return (mTouchStates[i].getTouch(out oTouch));
		} else {
			oTouch = Touch.DEFAULT;
			return (false);
		}
	}

	public bool getTouchFromFingerID(out Touch oTouch, int iFingerID) {
		if(mTouchStateDictionary.ContainsKey(iFingerID)) {
			return (mTouchStateDictionary[iFingerID].getTouch(out oTouch));
		} else {
			oTouch = Touch.DEFAULT;
			return (false);
		}
	}

	protected override void Initialize() {
		mTouchStates = new TouchState[TOUCH_MAX];
		mTouchStateDictionary = new Dictionary<int, TouchState>();
		for(int i = 0; i < TOUCH_MAX; ++i) {
			mTouchStates[i] = new TouchState();
		}
	}

	void Update () {
		// Clears the once-per-frame guard before this frame's input is applied.
		foreach(TouchState touchState in mTouchStateDictionary.Values) {
			touchState.setIsUpdate(false);
		}
		
		Touch touch = Touch.DEFAULT;
		for(int i = 0; i < Input.touchCount; ++i) {
			UnityEngine.Touch t = Input.GetTouch(i);
			touch.FingerID = t.fingerId;
			touch.Phase = t.phase;
			touch.Position = t.position;
			touch.DeltaPosition = t.deltaPosition;
			updateTouch(touch);
		}
		
		// Keys are collected first because the dictionary cannot change while it is being
		// enumerated. It never holds more than TOUCH_MAX entries, so the array fits.
		int[] removeKey = new int[TOUCH_MAX];
		int count = 0;
		foreach(TouchState touchState in mTouchStateDictionary.Values) {
			if(!touchState.lateUpdate()) {
				removeKey[count] = touchState.getFingerID();
				++count;
			}
		}
		for(int i = 0; i < count; ++i) {
			mTouchStateDictionary.Remove(removeKey[i]);
		}
	}

	private void updateTouch(Touch iTouch) {
		if(mTouchStateDictionary.ContainsKey(iTouch.FingerID)) {
			mTouchStateDictionary[iTouch.FingerID].update(iTouch);
		} else {
			// A new finger takes the first free slot. When all TOUCH_MAX slots are busy, the touch
			// is dropped.
			for(int i = 0; i < TOUCH_MAX; ++i) {
				if(!mTouchStates[i].isTouch()) {
					mTouchStates[i].update(iTouch);
					mTouchStateDictionary.Add(iTouch.FingerID, mTouchStates[i]);
					break;
				}
			}
		}
	}

	private TouchState[] mTouchStates;
	private Dictionary<int, TouchState> mTouchStateDictionary;
}
