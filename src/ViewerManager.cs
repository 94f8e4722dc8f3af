/*
 * Routes view changes and button taps to a main viewer and a sub viewer, gated by a three-state
 * FSM. Initialize fetches the TouchHandler, UIWindowManager and Views singletons, registers the
 * STOP, INPUT and TRANSITION states and starts in STOP. Each frame, Update runs the FSM and then
 * enables touch handling only while isChangeable holds. Every changeView overload resolves its
 * target through Views and ends in the View-plus-transition overload, which does nothing unless
 * isChangeable is true.
 */
using UnityEngine;

public class ViewerManager : SingletonMonoBehaviour<ViewerManager>
{
	public MainViewer mainViewer = null;
	public SubViewer subViewer = null;
	public GameObject guide_SwipeDown;

	public int flickMainDirection = 0;
	public bool mainZoomOut = false;

	private ViewController mChangeViewController = null;
	private Views mViews = null;

	[System.Serializable]
	private class ViewerManagerFSM : BR_FSM<ViewerManagerState, ViewerManager> {} 
	private ViewerManagerFSM mFSM = null;
	private TouchHandler mTouchHandler = null;
	private UIWindowManager mUIWindowManager = null;

	/// <summary>
	/// Set when the swipe guide plays its sound and cleared one second later by resetModoruSE, so
	/// repeated taps within that second stay silent.
	/// </summary>
	private bool isModoruSE = false;

	public MainViewer getMainViewer()
	{
		return mainViewer;
	}

	public SubViewer getSubViewer()
	{
		return subViewer;
	}

	public bool isOpenUIWindow() 
	{
		return mUIWindowManager.isOpen ();
	}

	public bool isState(ViewerManagerState iState)
	{
		return mFSM.GetID() == iState;
	}

	public void changeState(ViewerManagerState iState)
	{
		mFSM.ChangeState(iState);
	}

	/// <summary>
	/// The sub viewer counts as in front in every state except CLOSE, including OPENING and
	/// CLOSING.
	/// </summary>
	public Viewer getFrontViewer() 
	{
		if(!subViewer.isState(ViewerState.CLOSE)) return subViewer;
		return mainViewer;
	}

	/// <summary>
	/// True only in INPUT while both viewers report changeable; Update uses this to switch the
	/// touch handler on and off.
	/// </summary>
	public bool isChangeable()
	{
		if(!isState(ViewerManagerState.INPUT)) return false;
		if(!mainViewer.isChangeable()) return false;
		if(!subViewer.isChangeable()) return false;
		return true;
	}
    
	public void changeView(int iChangeViewID, bool iIsMainView)
	{
		changeView(mViews.GetView(iChangeViewID), iIsMainView);
	}
	
	public void changeView(string iChangeViewStringID, bool iIsMainView)
	{
		changeView(mViews.GetView(iChangeViewStringID), iIsMainView);
	}
	
	public void changeView(View iChangeView, bool iIsMainView)
	{
		changeView(iChangeView, iIsMainView, TransitionType.NONE);
	}
	
	public void changeView(int iChangeViewID, bool iIsMainView, TransitionType iTransitionType)
	{
		changeView(mViews.GetView(iChangeViewID), iIsMainView, iTransitionType);
	}
	
	public void changeView(string iChangeViewStringID, bool iIsMainView, TransitionType iTransitionType)
	{
		changeView(mViews.GetView(iChangeViewStringID), iIsMainView, iTransitionType);
	}
	
	/// <summary>
	/// All overloads end here; iIsMainView picks the viewer, and a change requested while not
	/// changeable is dropped silently.
	/// </summary>
	public void changeView(View iChangeView, bool iIsMainView, TransitionType iTransitionType)
	{
		if(!isChangeable()) return;
		if(iIsMainView) mainViewer.changeView(iChangeView, iTransitionType);
		else subViewer.changeView(iChangeView, iTransitionType);
	}
	
	public void closeSubView()
	{
		if(!isChangeable()) return;
		subViewer.close();
	}

	protected override void Initialize ()
	{
		mTouchHandler = SingletonMonoBehaviour<TouchHandler>.GetInstance();
		mUIWindowManager = SingletonMonoBehaviour<UIWindowManager>.GetInstance();
		mViews = SingletonMonoBehaviour<Views>.GetInstance();
		// Init's result is cast back to the nested FSM type so the states can be added to it.
		mFSM = new ViewerManagerFSM().Init(this) as ViewerManagerFSM;
		mFSM.AddState(ViewerManagerState.STOP, new ViewerManagerState_STOP());
		mFSM.AddState(ViewerManagerState.INPUT, new ViewerManagerState_INPUT());
		mFSM.AddState(ViewerManagerState.TRANSITION, new ViewerManagerState_TRANSITION());
		mFSM.ChangeState (ViewerManagerState.STOP);
	}
	
	new void Update()
	{
		mFSM.Update();
		mTouchHandler.enabled = isChangeable();
	}

	public void onTappedHandler(BR_Button iButton) 
	{
		Debug.Log(iButton.name);

		// The swipe guide acts like a downward flick: it closes an open UI window first, otherwise
		// it flicks the front viewer down when changes are allowed.
		if (iButton.name == "Guide_SwipeDown")
		{
			if (isModoruSE == false)
			{
				Debug.Log("SE_cancel");
				SoundManager.GetInstance().PlaySE(SEList.NONE);
				isModoruSE = true;
				// Invoke calls resetModoruSE by name after one second.
				Invoke("resetModoruSE", 1);
			}

			guide_SwipeDown.SetActive(false);	
			Debug.Log("guide_SwipeDown.SetActive (false)");

			// The guide ends up visible only if the front viewer's current view allows flicking
			// back.
			guide_SwipeDown.SetActive(ViewerManager.GetInstance().getFrontViewer().getCurrentView().getView().isFlickPrev());

			if(isOpenUIWindow()) UIWindowManager.GetInstance().close();
			else 
			{
				if(!isChangeable()) return;
				ViewerManager.GetInstance().getFrontViewer().flick_down();
			}
		}
		else if (iButton.name == "BackTap")
		{
			Debug.Log ("BackTap");
			SoundManager.GetInstance ().PlaySE (SEList.TAP);
		}
	}

	public void resetModoruSE()
	{
		isModoruSE = false;
	}

}
