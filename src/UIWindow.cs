using UnityEngine;
using System.Collections;

/// <summary>
/// Base of the game's windows. A window opens by moving from one point to another and closes the
/// same way; a finished close hides it and sends OnDialogFinish(Reaction) to the object that
/// opened it.
/// </summary>
public class UIWindow : MonoBehaviour
{
	private UIWindowState mState = UIWindowState.CLOSE;
	private GameObject mResumeObject;

	/// <summary>
	/// Only a closed window can open.
	/// </summary>
	public bool isOpenable()
	{
		return mState == UIWindowState.CLOSE;
	}

	public bool isState(UIWindowState iState)
	{
		return mState == iState;
	}

	/// <summary>
	/// Opens in place at once.
	/// </summary>
	public void open(GameObject iResumeObject, ResponseType iResponseType, Vector3 iPosition)
	{
		open(iResumeObject, iResponseType, iPosition, iPosition, 0);
	}

	public void open(GameObject iResumeObject, ResponseType iResponseType, Vector3 iPosition, float iTime)
	{
		open(iResumeObject, iResponseType, iPosition, iPosition, iTime);
	}

	/// <summary>
	/// Shows the window and moves it from iFrom to iTo over iTime seconds; it is OPEN when it
	/// arrives. The response type names the window's buttons; a close always reports
	/// Reaction.CLOSE.
	/// </summary>
	public void open(GameObject iResumeObject, ResponseType iResponseType, Vector3 iFrom, Vector3 iTo, float iTime)
	{
		mResumeObject = iResumeObject;
		move(UIWindowState.OPENING, iFrom, iTo, iTime);
	}

	/// <summary>
	/// Closes in place at once.
	/// </summary>
	public virtual void close()
	{
		close(transform.position, transform.position, 0);
	}

	/// <summary>
	/// Moves the window from iFrom to iTo over iTime seconds, then hides it and reports to the
	/// object that opened it. A window already closing or closed is left alone.
	/// </summary>
	public void close(Vector3 iFrom, Vector3 iTo, float iTime)
	{
		if (mState == UIWindowState.CLOSING || mState == UIWindowState.CLOSE) {
			return;
		}
		move(UIWindowState.CLOSING, iFrom, iTo, iTime);
	}

	/// <summary>
	/// A window that is not being opened starts hidden. The state is set before the window is
	/// shown, so an Awake run by open's activation keeps it shown.
	/// </summary>
	protected virtual void Awake()
	{
		gameObject.SetActive(mState != UIWindowState.CLOSE);
	}

	/// <summary>
	/// A move of zero seconds ends before this returns.
	/// </summary>
	private void move(UIWindowState iState, Vector3 iFrom, Vector3 iTo, float iTime)
	{
		mState = iState;
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine(moving(iFrom, iTo, iTime));
	}

	private IEnumerator moving(Vector3 iFrom, Vector3 iTo, float iTime)
	{
		for (float lTime = 0; lTime < iTime; lTime += Time.deltaTime) {
			transform.position = Vector3.Lerp(iFrom, iTo, lTime / iTime);
			yield return null;
		}
		transform.position = iTo;
		if (mState == UIWindowState.OPENING) {
			mState = UIWindowState.OPEN;
			yield break;
		}
		mState = UIWindowState.CLOSE;
		gameObject.SetActive(false);
		// The opener may be gone by now (a picked-up gimmick destroys itself).
		if (mResumeObject) {
			mResumeObject.SendMessage("OnDialogFinish", Reaction.CLOSE, SendMessageOptions.DontRequireReceiver);
		}
	}
}
