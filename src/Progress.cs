using UnityEngine;

/// <summary>
/// Progress.
/// </summary>
public class Progress : MonoBehaviour
{
	public GameObject bar;
	Transform t;
	float gaugeMax = 1; // 最大値
	float gaugeNow;	// 現在地
	float leftTime;	// かかる時間
	bool flg;
	float percentage;

	// Use this for initialization
	void Start ()
	{
		// bar needs a direct child named barContent. Its x scale is the fill fraction from 0 to 1.
		t = bar.transform.FindChild("barContent");

		t.localScale = new Vector3(0, t.localScale.y, t.localScale.z);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(flg){
			StartProgress();
		}
		GetPercentage ();
	}
	/// <summary>
	/// パーセンテージ（%）を取得.
	/// </summary>
	void GetPercentage()
	{
		// An x scale of 0.5 gives 50.
		percentage = t.localScale.x * 100;
	}

	/// <summary>
	/// プログレスバー開始.
	/// </summary>
	void StartProgress ()
	{
		float initialValue = 0.05f;// プログレスバー表示初期値
		float endValue = 0.99f;	//	プログレスバー終了時の値
		float progressUpdateTime = 2;	// プログレスバーの進む時間

		// Stops at 0.99, so only FinishDownloading reaches gaugeMax of 1.
		if (t.localScale.x >= endValue) {
			return;
		}

		// Below 0.05 the bar creeps to 0.06 over 2 seconds. After that it heads to 0.99 over
		// leftTime, the latest time the download reported.
		if (t.localScale.x < initialValue) {
			iTween.ScaleUpdate (t.gameObject, iTween.Hash ("x", initialValue + 0.01f, 
				"time", progressUpdateTime, 
				"easetype", iTween.EaseType.linear));
		} else {
			iTween.ScaleUpdate (t.gameObject, iTween.Hash ("x", endValue, 
				"time", leftTime, 
				"easetype", iTween.EaseType.linear));
		}

	}

	/// <summary>
	/// プログレスバーを終了値の値で止める.
	/// </summary>
	void FinishDownloading ()
	{
		iTween.ScaleTo (t.gameObject, iTween.Hash ("x", gaugeMax, 
				"time", leftTime, 
				"easetype", iTween.EaseType.linear));
		
	}

	/// <summary>
	/// スタート
	/// </summary>
	void StartDownloading(){
		flg = true;
		t.localScale = new Vector3(0, t.localScale.y, t.localScale.z);
	}

	/// <summary>
	/// ダウンロード時間セット
	/// </summary>
	/// <param name="value">Value.</param>
	void SetTime (float value)
	{
		leftTime = value;
	}

	void OnGUI() {
	}
}
