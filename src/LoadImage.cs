/*
 * Downloads sprites as asset bundles into arrays indexed like the Views list, the Items list and
 * EndingFileName, then sets loadCompleteFlg. Start reads a saved flag to decide whether
 * downloading may begin. setImage waits for GetImageDownload and sizes the arrays. startLoad then
 * fetches each missing entry in turn through SetImage, which pauses while StopLoad is set.
 * Requests queued with AdPrefer are started by Update in PreferLoad, which holds StopLoad so they
 * run ahead of the sequential load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 画像をhttpでダウンロードし、アサインする
/// Declaration of　DonwLoad Image and Assing
/// </summary>
public class LoadImage : SingletonMonoBehaviour<LoadImage> {

	public const string AssetData = "AssetsDataVerB2";

	/*Get Image*/
	public Sprite[] RoomImage;
	public Sprite[] ItemImage;
	public string[]　EndingFileName　= {"OpenDoor","GameEnding","StaffRoll"};
	public Sprite[] GameEnding;

	public Texture2D AlfabetTexture; 
	public Views mViewsCtrl;
	public Items mItemsCtrl;
	public bool loadCompleteFlg;
	private bool nowLoadFlg;
	public bool StopLoad;
	public bool GetImageDownload;
	public bool viewGetImage;
	public GameObject _Progress;
	public TextMesh fileCheck;
	//For Start
	private float countTimer; 

	private View[] mViews;
	private Item[] mItems;

	/// <summary>
	/// AB Read of Group types.
	/// </summary>
	List<string> typeList = new List<string> ();
	/// <summary>
	/// AB Read of Group ImageName.
	/// </summary>
	List<string> fileList = new List<string> ();
	/// <summary>
	/// AB ReadFlag.
	/// </summary>
	List<int> setList = new List<int>(); 

	private static Dictionary<string, int> bm;

	void Start () {
		DontDestroyOnLoad(this.gameObject);
		/**
		 * ファイルチェック　及び、GetImageの実装フラグチェック
		 * */
		if (PlayerPrefs.GetInt(AssetData) == 0) {//Without DownLoadFlag
			GetImageDownload = false;
			viewGetImage = true;
		} else {
			GetImageDownload = true;
			viewGetImage = false;
		}
		StartCoroutine(setImage());
	}

	IEnumerator setImage(){
		//Wait DLsetup...~
		yield return new WaitUntil (()=> GetImageDownload);
		if(viewGetImage){
			//DLなし∴表示
			_Progress.SetActive (true);
			fileCheck.gameObject.SetActive (true);
			yield return new WaitForSeconds (.5f);
		}
		yield return new WaitForSeconds (.0f);
		mViews = mViewsCtrl.List;
		mItems = mItemsCtrl.List;
		//ImageSetting...
		RoomImage = new Sprite[mViews.Length];
		ItemImage = new Sprite[mItems.Length];
		GameEnding = new Sprite[EndingFileName.Length];

		StartCoroutine(startLoad ());
	}

	/// <summary>
	/// 任意に読みこむ
	/// </summary>
	public void LoadStartImage(int count, string type, string name){
		StartCoroutine(
			SetImage(
				Count: count,
				type: type,
				fileName: name
			)
		);
	}

	IEnumerator startLoad(){
		for (int i = 0; i < EndingFileName.Length; i++) {
			// Entries already filled, for example by a priority load, are skipped.
			if (GameEnding[i] != null) {
				continue;
			}
			yield return StartCoroutine(SetImage(
				Count: i,
				type: "GameEnding",
				fileName: EndingFileName [i]
			));
		}
			for(int i = 0; i < mViews.Length ;i++){
				if(RoomImage[i]!=null){
					continue;
				}
				yield return StartCoroutine (SetImage (
					Count: i,
					type: "Room",
					fileName: mViews [i].getStringID()
				));
			}

			for(int i = 0; i < mItems.Length ;i++){
				if(ItemImage[i]!=null){
					continue;
				}
				yield return StartCoroutine (SetImage (
					Count: i,
					type: "Item",
					fileName:mItems [i].getStringID()
				));
			}
		Debug.Log ("downloadComplete");
		Resources.UnloadUnusedAssets();
		loadCompleteFlg = true;
	}

	IEnumerator SetImage(int Count,string type,string fileName){

		// nowLoadFlg tells PreferLoad that a sequential load is in progress, so it waits for that
		// load to finish before starting its own.
		yield return new WaitWhile (() => StopLoad);
		nowLoadFlg = true;

		yield return StartCoroutine (loadAssets (Count, type, fileName));
		nowLoadFlg = false;
	}

	IEnumerator loadAssets(int Count,string type,string fileName){
		string path = string.Empty; 
		path = SingletonMonoBehaviour<DLManager>.GetInstance().getFilePath (type + "/" + fileName);
		AssetBundle bundle = null;
		bool loadErroFlg = true;

		// Every bundle uses version 1, so a cached copy of the same path is reused.
		using (WWW www = WWW.LoadFromCacheOrDownload (path,1))
		{
			yield return www;
			if (string.IsNullOrEmpty (www.error)) {
				bundle = www.assetBundle;
				loadErroFlg = false;
			} else {
				// On failure the saved flag and GetImageDownload are cleared. Without the progress
				// display this object is destroyed. With it, the error text is shown and StopLoad
				// keeps SetImage waiting.
				PlayerPrefs.SetInt(AssetData, 0);
				GetImageDownload = false;
				if(!viewGetImage){
					Destroy(gameObject);
				}else{
					fileCheck.gameObject.SetActive (true);
					fileCheck.text = "エラー：再起動してください";
					StopLoad = true;
					yield break;
				}
			}
		}
		Sprite mSprite = null;
		if (!loadErroFlg) {
			switch(type){
			case "Room":
				mSprite = (Sprite)bundle.mainAsset; 
				RoomImage [Count] = mSprite;
				break;
			case "Item":
				mSprite = (Sprite)bundle.mainAsset; 
				ItemImage [Count] = mSprite;
				break;
			case "GameEnding":
				mSprite = (Sprite)bundle.mainAsset; 
				GameEnding [Count] = mSprite;
				break;
			case "Texture":
				AlfabetTexture = (Texture2D)bundle.mainAsset;
				AlfabetTexture.name = fileName;
				break;
			}
			if (mSprite != null) {
				mSprite.name = fileName;
			}
			// Unload(false) frees the bundle but keeps the loaded sprite or texture.
			bundle.Unload (false);
		}
	}

	/// <summary>
	/// Adds the prefer.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="fileName">File name.</param>
	/// <param name="count">Count.</param>
	public void AdPrefer(string type, string fileName,int count){
		typeList.Add (type);
		fileList.Add (fileName);
		setList.Add (count);
	}
	public IEnumerator PreferLoad(){
		yield return new WaitWhile(()=> nowLoadFlg);
		// Requests run in the order they were queued. The three lists stay aligned because each
		// pass removes the head of all three.
		while (typeList.Count > 0) {
			yield return StartCoroutine (loadAssets (setList [0], typeList [0], fileList [0]));
			setList.Remove (setList [0]);
			typeList.Remove (typeList [0]);
			fileList.Remove (fileList [0]);
			yield return null;
		}
		// Clearing StopLoad lets the sequential load in SetImage continue, unless a download failed
		// (which clears GetImageDownload).
		if (GetImageDownload) {
			StopLoad = false;
		}
	}

	public void Update(){
		countTimer += Time.deltaTime;
		// StopLoad is set before PreferLoad starts, so the next frame does not start a second one.
		if (!StopLoad&&typeList.Count>0) {
			StopLoad = true;
			StartCoroutine (PreferLoad ());
		}
	}
}
