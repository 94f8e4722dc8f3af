/*
 * Drives the download screen. On start it asks the shared DLManager to download the files for the
 * current platform. It then turns each status report that the manager calls back with into label
 * text and into messages to the progress object and the callback object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ダウンロード画面.
/// </summary>
public class DownloadView : MonoBehaviour
{
		private const string JSON_URL = "http://download.example/assetdata/DownLoad.php";
		public const string FILE_PLATFORM_ANDROID = "Android";
		public const string FILE_PLATFORM_IOS = "iOS";
	
		public TextMesh _LoadingText;
		public TextMesh _LoadingRateText;
		public GameObject _Progress;
		public GameObject _CallBackObj;
	
		private DLManager mDLManager;
		private int downloadCount;
		// Use this for initialization
		void Start ()
		{
				downloadCount  = 0;
				mDLManager = DLManager.GetInstance ();
		 		// The manager reports back by method name, so renaming callbackDownLoad stops
		 		// every status update.
		 		mDLManager.setCallback (this.gameObject, "callbackDownLoad");
				StartCoroutine ("downloadStart");
		}
	
		public void downloadEnd ()
		{
				_CallBackObj.SendMessage ("FinishDownloading");
		}

		IEnumerator downloadStart ()
		{
				yield return new WaitForSeconds (1);
				// Every platform other than the iPhone player, the editor included, requests the
				// Android files.
				mDLManager.downLoad (JSON_URL, Application.platform == RuntimePlatform.IPhonePlayer ? FILE_PLATFORM_IOS : FILE_PLATFORM_ANDROID);
		}
	
		// Download Message Callback Function
		void callbackDownLoad (Dictionary<string,int> data)
		{
				// The stats codes are 0 finished, 3 started, 2 in progress and 1 failed, and any
				// other value changes nothing. Codes 2 and 3 also read the time entry.
				if (data ["stats"] == 0) {
						Debug.Log ("STATS.SUCCESS");
						_LoadingText.text = "Download Success"; 
						_Progress.SendMessage ("FinishDownloading");
						downloadEnd ();
				} else if (data ["stats"] == 2) {
						Debug.Log ("STATS.NOW_SUCCESS =="+data ["time"]);
						_LoadingText.text = "ゲームデータをダウンロードしています。";
						_Progress.SendMessage ("SetTime", data ["time"]);
				} else if (data["stats"] == 3) {
						Debug.Log ("STATS.START  =="+data ["time"]);
						_LoadingText.text = "ゲームデータをダウンロード";
						_Progress.SendMessage("StartDownloading");
						_Progress.SendMessage ("SetTime", data ["time"]);
				} else if (data ["stats"] == 1) {
						Debug.Log ("STATS.ERROR");
						_LoadingText.text = "エラー：再起動してください";
						_CallBackObj.SendMessage ("ErrorDownloading", SendMessageOptions.DontRequireReceiver);
				}
		}
		
}
