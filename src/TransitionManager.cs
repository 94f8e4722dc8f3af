using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a white cover over the screen and back; kept across scene loads, so the cover hides a
/// load. The state is IN while a fade runs either way and IDLE otherwise.
/// </summary>
public class TransitionManager : SingletonMonoBehaviour<TransitionManager>
{
	/// <summary>
	/// Seconds for a whole fade; a fade from part way takes its share.
	/// </summary>
	private const float FADE_TIME = 0.5f;
	private const string COVER_PATH = "UIs/WhiteCover";

	private SpriteRenderer mCover;
	private TransitionState mState = TransitionState.IDLE;

	public bool isState(TransitionState iState)
	{
		return mState == iState;
	}

	public void whiteFadeIN()
	{
		fade(1);
	}

	public void whiteFadeOut()
	{
		fade(0);
	}

	/// <summary>
	/// The cover is the white sprite UIs/WhiteCover (one unit square) stretched over the screen,
	/// clear and hidden until the first fade.
	/// </summary>
	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		GameObject lCover = new GameObject("WhiteCover");
		lCover.transform.parent = transform;
		lCover.transform.localScale = new Vector3(Screen.width, Screen.height, 1);
		mCover = lCover.AddComponent<SpriteRenderer>();
		mCover.sprite = Resources.Load<Sprite>(COVER_PATH);
		mCover.color = new Color(1, 1, 1, 0);
		mCover.enabled = false;
	}

	/// <summary>
	/// IN at once; a fade with nothing to do ends before this returns.
	/// </summary>
	private void fade(float iAlpha)
	{
		if (Camera.main) {
			// One unit in front of the camera, so it covers everything the camera sees.
			mCover.transform.position = Camera.main.transform.position + Vector3.forward;
		}
		mState = TransitionState.IN;
		StopAllCoroutines();
		StartCoroutine(fading(mCover.color.a, iAlpha));
	}

	private IEnumerator fading(float iFrom, float iTo)
	{
		mCover.enabled = true;
		float lSeconds = FADE_TIME * Mathf.Abs(iTo - iFrom);
		for (float lTime = 0; lTime < lSeconds; lTime += Time.deltaTime) {
			mCover.color = new Color(1, 1, 1, Mathf.Lerp(iFrom, iTo, lTime / lSeconds));
			yield return null;
		}
		mCover.color = new Color(1, 1, 1, iTo);
		mCover.enabled = iTo > 0;
		mState = TransitionState.IDLE;
	}
}
