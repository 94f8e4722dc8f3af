using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the background music (looped, faded in and out) and the sound effects on two sources of
/// its own; the clips are Resources/Sounds/BGM/&lt;BGMList&gt; and Sounds/SE/&lt;SEList&gt;. Kept across
/// scene loads, so a track can fade out over a load.
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	private const string BGM_PATH = "Sounds/BGM/";
	private const string SE_PATH = "Sounds/SE/";

	private AudioSource mBGMSource;
	private AudioSource mSESource;

	/// <summary>
	/// Starts the track from the beginning and raises its volume from 0 to iVolume over
	/// iFadeSeconds; a fade still running is dropped.
	/// </summary>
	public void PlayBGM(BGMList iBGM, float iVolume, float iFadeSeconds)
	{
		mBGMSource.clip = Resources.Load<AudioClip>(BGM_PATH + iBGM);
		mBGMSource.loop = true;
		mBGMSource.volume = 0;
		mBGMSource.Play();
		fade(iVolume, iFadeSeconds, false);
	}

	/// <summary>
	/// Lowers the volume to 0 over iFadeSeconds, then stops the track.
	/// </summary>
	public void StopBGM(float iFadeSeconds)
	{
		fade(0, iFadeSeconds, true);
	}

	/// <summary>
	/// NONE plays nothing.
	/// </summary>
	public void PlaySE(SEList iSE)
	{
		if (iSE == SEList.NONE) {
			return;
		}
		mSESource.PlayOneShot(Resources.Load<AudioClip>(SE_PATH + iSE));
	}

	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		mBGMSource = gameObject.AddComponent<AudioSource>();
		mSESource = gameObject.AddComponent<AudioSource>();
	}

	private void fade(float iVolume, float iSeconds, bool iStop)
	{
		StopAllCoroutines();
		StartCoroutine(fading(mBGMSource.volume, iVolume, iSeconds, iStop));
	}

	private IEnumerator fading(float iFrom, float iTo, float iSeconds, bool iStop)
	{
		for (float lTime = 0; lTime < iSeconds; lTime += Time.deltaTime) {
			mBGMSource.volume = Mathf.Lerp(iFrom, iTo, lTime / iSeconds);
			yield return null;
		}
		mBGMSource.volume = iTo;
		if (iStop) {
			mBGMSource.Stop();
		}
	}
}
