using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Downloads the game's images. The server answers the list URL (with ?platform=&lt;platform&gt;)
/// with {"files":["Room/Wall_1", ...]}: paths relative to the list URL, fetched one by one into
/// Application.persistentDataPath. The callback method gets a Dictionary with "stats" (3 start,
/// 2 progress, 0 done, 1 error) and "time" (seconds: estimated at start, left while in progress).
/// </summary>
public class DLManager : SingletonMonoBehaviour<DLManager>
{
	private const int STATS_SUCCESS = 0;
	private const int STATS_ERROR = 1;
	private const int STATS_PROGRESS = 2;
	private const int STATS_START = 3;

	[System.Serializable]
	private class FileList
	{
		public string[] files;
	}

	private GameObject mCallbackObject;
	private string mCallbackMethod;

	public void setCallback(GameObject iObject, string iMethod)
	{
		mCallbackObject = iObject;
		mCallbackMethod = iMethod;
	}

	public void downLoad(string iUrl, string iPlatform)
	{
		StartCoroutine(downLoading(iUrl, iPlatform));
	}

	/// <summary>
	/// The local URL of a downloaded file, e.g. "Room/Wall_1".
	/// </summary>
	public string getFilePath(string iRelativePath)
	{
		return "file://" + Application.persistentDataPath + "/" + iRelativePath;
	}

	/// <summary>
	/// Each file's time is taken as the average so far; before the first, as long as the list took.
	/// </summary>
	private IEnumerator downLoading(string iUrl, string iPlatform)
	{
		float lStart = Time.time;
		string[] lFiles;
		using (WWW lWWW = new WWW(iUrl + "?platform=" + iPlatform)) {
			yield return lWWW;
			lFiles = string.IsNullOrEmpty(lWWW.error) ? JsonUtility.FromJson<FileList>(lWWW.text).files : null;
		}
		if (lFiles == null) {
			send(STATS_ERROR, 0);
			yield break;
		}
		string lBaseUrl = iUrl.Substring(0, iUrl.LastIndexOf('/') + 1);
		float lSecondsPerFile = Time.time - lStart;
		send(STATS_START, lSecondsPerFile * lFiles.Length);
		lStart = Time.time;
		for (int i = 0; i < lFiles.Length; i++) {
			using (WWW lWWW = new WWW(lBaseUrl + lFiles[i])) {
				yield return lWWW;
				if (!string.IsNullOrEmpty(lWWW.error)) {
					send(STATS_ERROR, 0);
					yield break;
				}
				string lPath = Path.Combine(Application.persistentDataPath, lFiles[i]);
				Directory.CreateDirectory(Path.GetDirectoryName(lPath));
				File.WriteAllBytes(lPath, lWWW.bytes);
			}
			lSecondsPerFile = (Time.time - lStart) / (i + 1);
			send(STATS_PROGRESS, lSecondsPerFile * (lFiles.Length - i - 1));
		}
		send(STATS_SUCCESS, 0);
	}

	private void send(int iStats, float iSeconds)
	{
		Dictionary<string, int> lData = new Dictionary<string, int>();
		lData["stats"] = iStats;
		lData["time"] = Mathf.CeilToInt(iSeconds);
		mCallbackObject.SendMessage(mCallbackMethod, lData);
	}
}
