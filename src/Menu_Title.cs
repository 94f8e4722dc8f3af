/*
 * Title screen buttons. Start goes to the main scene. Reset shows the reset confirmation view when
 * getSaveData() is true; otherwise it wipes the save and timers and starts at once. Tap-to-start
 * hides its prompt and runs the title animation. On a launch where the PlayerPrefs key
 * "AssetsDataVerB2" reads 0, Awake clears the cache and shows a download view, and the
 * tap-to-start prompt appears only after LoadImage reports that loading is complete.
 */
using UnityEngine;
using System.Collections;
using SaveData = SharedWisePreference;

public class Menu_Title : BRMenu
{

	#region ----- Variables

	private SceneManager mSceneManager;
	private SoundManager mSoundManager;
	private bool		 mInputed 	= false;
	
	public GameObject startButton;
	public GameObject continueButton;
	public GameObject taptostartObj;
	public GameObject DownloadView;
	public GameObject ResetView;
	
	#endregion
	
	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		// mInputed is set only by changeMainScene, so it blocks input only once a scene change has
		// started.
		if (mInputed) {
			return;
		}

		if (iButton.name == "btn_start") {
			changeMainScene ();

			AnalyticsWrapper.analyticsTrackEvent ("BTN START", "TITLE MENU", string.Empty, 0);
		} 
		else if (iButton.name == "btn_reset")
		{
			if(SingletonMonoBehaviour<SaveData>.GetInstance ().getSaveData())
			{
				ResetView.SetActive(true);
				this.gameObject.SetActive (false);
			}
			else
			{
				AnalyticsWrapper.analyticsTrackEvent ("BTN RESET", "TITLE MENU", string.Empty, 0);
				SingletonMonoBehaviour<SaveData>.GetInstance ().reset ();
				SingletonMonoBehaviour<TimerManager>.GetInstance ().reset ();
				changeMainScene ();
			}
		}
		else if (iButton.name == "btn_taptostart")
		{
			taptostartObj.SetActive(false);
			StartCoroutine(SingletonMonoBehaviour<Scene_Title>.GetInstance().titleAnimation());
			mSoundManager.PlaySE (SEList.BUTTON_SELECT);
		}
	}

	private void changeMainScene ()
	{
		mSceneManager.changeScene (Scene.MAIN);
		mSoundManager.PlaySE (SEList.BUTTON_SELECT);
		mInputed = true;
	}

	private void Awake ()
	{
		mSceneManager = SingletonMonoBehaviour<SceneManager>.GetInstance ();
		mSoundManager = SingletonMonoBehaviour<SoundManager>.GetInstance ();
		taptostartObj.SetActive(false);

		if (PlayerPrefs.GetInt ("AssetsDataVerB2") == 0) {
			
			// Caching.CleanCache empties Unity's downloaded asset bundle cache before the download
			// view is shown.
			Caching.CleanCache ();
			Debug.Log ("AssetsDataVerB2;" + PlayerPrefs.GetInt ("AssetsDataVerB2"));

			DownloadView.SetActive(true);
			StartCoroutine (tapto ());
		} else {
			taptostartObj.SetActive(true);
		}
	}

	public IEnumerator tapto ()
	{		
		// Polls once per frame until the loader finishes; the key is then saved as 1, so later
		// launches skip the download path.
		while (!SingletonMonoBehaviour<LoadImage>.GetInstance ().loadCompleteFlg) {
			yield return null;
		}
		PlayerPrefs.SetInt ("AssetsDataVerB2", 1);
		Debug.Log ("AssetsDataVerB2;" + PlayerPrefs.GetInt ("AssetsDataVerB2"));

		SingletonMonoBehaviour<LoadImage>.GetInstance ()._Progress.SetActive (false);         
		SingletonMonoBehaviour<LoadImage>.GetInstance ().fileCheck.gameObject.SetActive (false);
		taptostartObj.SetActive(true);
	}

	public void FinishDownloading () {
		DownloadView.SetActive(false);
		// Hides the download view and sets LoadImage's GetImageDownload flag.
		SingletonMonoBehaviour<LoadImage>.GetInstance().GetImageDownload = true;
	}
}
