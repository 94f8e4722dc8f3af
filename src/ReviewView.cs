/*
 * Asks the player to review the game and opens the store page if they agree. A saved PlayerPrefs
 * flag stops the prompt from appearing again.
 */
using UnityEngine;
using Facebook;


/// レビュークラス
public class ReviewView : SingletonMonoBehaviour<ReviewView> {
	public const string ReviewCheck = "ReviewCheck";
	public GameObject Review;
	private GameObject mReview;
	public void Start(){
		DontDestroyOnLoad(this.gameObject);
		DialogManager.Instance.SetLabel("感想をかく！","また後で","Close");
	}
	/// <summary>
	/// レビュー表示
	/// </summary>
	public  void ViewReview(){
		// The flag is set only when the store opens, so declining leaves the prompt to show on the
		// next call.
		if(PlayerPrefs.GetInt(ReviewCheck, 0)>0)return;	// 一回だけ表示
		DialogManager.Instance.ShowSelectDialog("クリアおめでとう！","楽しんで頂けましたでしょうか？\r\n感想を書き込んでもらえると励みになります！\r\nm(_ _)m",(result) =>{
			if(result){
				OpenStore();
			}
		});
	}

	/// <summary>
	/// レビュー閉じる
	/// </summary>
	public  void CloseReview(){
	}

	/// <summary>
	/// ストアに移動
	/// </summary>
	public  void OpenStore(){
		PlayerPrefs.SetInt(ReviewCheck, 1);
		Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.dalrimex.sphereRoom");
	}
}
