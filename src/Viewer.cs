using UnityEngine;
using System.Collections;

/// <summary>
/// Shows one view at a time under itself (MainViewer for the room, SubViewer for close-ups over
/// it). A change puts the new view's prefab in place of the old one, records where the new view
/// was entered from, fades it in for any TransitionType but NONE, and holds the ViewerManager in
/// TRANSITION until it is done.
/// </summary>
public class Viewer : MonoBehaviour
{
	private const string RESOURCE_PATH_FORMAT = "Views/View_";
	private const float FADE_TIME = 0.3f;

	protected ViewController mCurrentView;
	protected Views mViews;

	private ViewerState mState = ViewerState.CLOSE;

	public bool isState(ViewerState iState)
	{
		return mState == iState;
	}

	/// <summary>
	/// No change may start while one is running.
	/// </summary>
	public bool isChangeable()
	{
		return mState != ViewerState.TRANSITION;
	}

	public ViewController getCurrentView()
	{
		return mCurrentView;
	}

	public void changeView(int iViewID)
	{
		changeView(iViewID, TransitionType.NONE);
	}

	public virtual void changeView(int iViewID, TransitionType iTransitionType)
	{
		changeView(mViews.GetView(iViewID), iTransitionType);
	}

	public virtual void changeView(string iStringID, TransitionType iTransitionType)
	{
		changeView(mViews.GetView(iStringID), iTransitionType);
	}

	/// <summary>
	/// An unknown view (null) changes nothing.
	/// </summary>
	public virtual void changeView(View iChangeView, TransitionType iTransitionType)
	{
		if (iChangeView == null || !isChangeable()) {
			return;
		}
		StartCoroutine(transition(iChangeView, iTransitionType));
	}

	/// <summary>
	/// Removes the view at once and closes the viewer.
	/// </summary>
	public virtual void close()
	{
		StopAllCoroutines();
		if (mCurrentView) {
			Destroy(mCurrentView.gameObject);
		}
		mCurrentView = null;
		mState = ViewerState.CLOSE;
		SingletonMonoBehaviour<ViewerManager>.GetInstance().changeState(ViewerManagerState.INPUT);
	}

	public virtual void flick_left()
	{
		changeView(mCurrentView.getLeftViewID(), TransitionType.FADE_IN);
	}

	public virtual void flick_right()
	{
		changeView(mCurrentView.getRightViewID(), TransitionType.FADE_IN);
	}

	/// <summary>
	/// Goes back to the view this one was entered from, where that is allowed.
	/// </summary>
	public virtual void flick_down()
	{
		if (mCurrentView.isFlickPrev()) {
			changeView(mCurrentView.getPrevViewID(true), TransitionType.FADE_IN);
		}
	}

	/// <summary>
	/// Called when a change is done, with the view now shown.
	/// </summary>
	public virtual void onTransitionEnd(ViewController iNextViewController)
	{
		Debug.Log(name + ": View_" + iNextViewController.getView().getStringID());
	}

	protected virtual void Awake()
	{
		mViews = SingletonMonoBehaviour<Views>.GetInstance();
	}

	/// <summary>
	/// A change away from a view records that view as the new one's previous view, except when it
	/// goes back to where the old view was entered from (so detail -> nested detail -> back ->
	/// back returns to the wall). The old view is gone before the new one wakes up, so gimmick
	/// controllers of the same ID in both do not clash in the GimmickManager.
	/// </summary>
	private IEnumerator transition(View iChangeView, TransitionType iTransitionType)
	{
		ViewerManager lViewerManager = SingletonMonoBehaviour<ViewerManager>.GetInstance();
		mState = ViewerState.TRANSITION;
		lViewerManager.changeState(ViewerManagerState.TRANSITION);

		if (mCurrentView) {
			View lOldView = mCurrentView.getView();
			if (iChangeView.getID() != lOldView.getID() && iChangeView.getID() != lOldView.getPrevViewID(true)) {
				iChangeView.setPrevViewID(lOldView.getID());
			}
			Destroy(mCurrentView.gameObject);
			yield return null;
		}

		ViewController lNextView = Instantiate(Resources.Load<ViewController>(RESOURCE_PATH_FORMAT + iChangeView.getStringID()));
		lNextView.transform.parent = transform;
		lNextView.transform.localPosition = Vector3.zero;
		lNextView.mView = iChangeView;
		mCurrentView = lNextView;

		if (iTransitionType != TransitionType.NONE) {
			SpriteRenderer[] lRenderers = lNextView.GetComponentsInChildren<SpriteRenderer>();
			Color[] lColors = new Color[lRenderers.Length];
			for (int i = 0; i < lRenderers.Length; i++) {
				lColors[i] = lRenderers[i].color;
			}
			for (float lTime = 0f; lTime < FADE_TIME; lTime += Time.deltaTime) {
				setAlpha(lRenderers, lColors, lTime / FADE_TIME);
				yield return null;
			}
			setAlpha(lRenderers, lColors, 1f);
		}

		mState = ViewerState.OPEN;
		onTransitionEnd(lNextView);
		lViewerManager.changeState(ViewerManagerState.INPUT);
	}

	/// <summary>
	/// Sets each sprite's alpha to its own alpha times iRate (a fade from transparent to as made).
	/// </summary>
	private void setAlpha(SpriteRenderer[] iRenderers, Color[] iColors, float iRate)
	{
		for (int i = 0; i < iRenderers.Length; i++) {
			if (iRenderers[i]) {
				iRenderers[i].color = new Color(iColors[i].r, iColors[i].g, iColors[i].b, iColors[i].a * iRate);
			}
		}
	}
}
