using System;
using UnityEngine;
using Facebook.MiniJSON;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Posts to the feed in order: init, login, post. It then reports BR_FBResult to the receiver.
/// </summary>
public class FBPostPlugin : MonoBehaviour {

	private bool successFlg;

	private bool BR_IsPostCompleted;    // 投稿完了フラグ.
	private bool isInit;                // 初期化が終わっているかどうか.
	private bool isLoginWaiting;        // ログインの結果待ち.
	private float waitInterval = 1.0f;

	/// <summary>
	/// Facebookに投稿.
	/// 第4引数receiverにセットしたGameObject上に、BR_FBResultというメソッドを実装しておくこと.
	/// </summary>
	/// <param name="title">タイトル.</param>
	/// <param name="message">メッセージ.</param>
	/// <param name="link">URL.</param>
	/// <param name="receiver">BR_FBResultメソッドを実装しているGameObject.</param>
	public void BR_FacebookPost_(string title, string message, string link, GameObject receiver)
	{
		Debug.Log ("BR_FacebookPost_2");
		// Runs after the flow ends. It reports true only if the feed callback came back without an
		// error.
		StartCoroutine (BR_CallPostMethodFlow (title, message, link, receiver, (GameObject obj) => {
			if (successFlg)
			{
				Debug.Log ("BR_CallPostMethodFlow");
				// The receiver must implement BR_FBResult(bool). Without DontRequireReceiver, a
				// missing method logs an error.
				obj.SendMessage("BR_FBResult", true);
			}else{
				obj.SendMessage("BR_FBResult", false);
			}
		}));	// 投稿に必要な一連の処理.

	}

	/// <summary>
	/// Facebookに投稿に必要な一連の処理を行います.
	/// ・ライブラリの初期化
	/// ・ログイン
	/// ・投稿
	/// </summary>
	/// <param name="title">タイトル.</param>
	/// <param name="message">メッセージ.</param>
	/// <param name="link">URL.</param>
	/// <param name="receiver">投稿結果通知用に作成したコールバックメソッドが置いてあるGameObject.</param>
	/// <param name="ResultNotification">投稿終了後に受け取り側に呼ばれるコールバック.</param>
	/// <returns>The post method flow.</returns>
	private IEnumerator BR_CallPostMethodFlow (string title, string message, string link, GameObject receiver,
		Action<GameObject> ResultNotification) {
		
		// Reset here so a previous post's result does not carry into this one.
		BR_IsPostCompleted = false;
		successFlg = false;
		// |--初期化チェック
		yield return StartCoroutine(BR_Check());
		// |--サインインチェック
		if (isInit && FB.IsLoggedIn) {
			// 投稿.
			string FeedToId = string.Empty;
			string FeedLink = link;
			string FeedLinkName = title;
			string FeedLinkCaption = message;
			string FeedLinkDescription = string.Empty;
			string FeedPicture = string.Empty;
			string FeedMediaSource = string.Empty;
			string FeedActionName = string.Empty;
			string FeedActionLink = string.Empty;
			string FeedReference = string.Empty;
			bool IncludeFeedProperties = false;
			Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]> ();
			Dictionary<string, string[]> feedProperties = null;
			if (IncludeFeedProperties) {
				feedProperties = FeedProperties;
			}
			FB.Feed(FeedToId, FeedLink, FeedLinkName, FeedLinkCaption, FeedLinkDescription, FeedPicture,
				FeedMediaSource, FeedActionName, FeedActionLink, FeedReference, feedProperties,
				// 投稿に関するコールバックメソッド
				Callback);
			// Polls every waitInterval (1 second) until Callback runs. Until then
			// ResultNotification is not called.
			yield return StartCoroutine(BR_WaitingForPost());
		}else{ //ログインしていない
			successFlg = false;
		}
		// コールバック.
		ResultNotification(receiver);
	}

	/// <summary>
	/// 投稿に関するコールバック.
	/// </summary>
	/// <param name="result">Result.</param>
	private void Callback(FBResult result){
		// Both branches mark completion so the wait loop ends either way. Only a post without an
		// error sets successFlg.
		if (!String.IsNullOrEmpty (result.Error)) {	// 投稿エラー
			BR_IsPostCompleted = true;
		}
		else// 投稿完了
		{
			BR_IsPostCompleted = true;
			successFlg = true;
		}
	}

	// 初期化およびログインのチェック
	private IEnumerator BR_Check()
	{
		Debug.Log("BR_Check");
		// |--初期化の確認
		if (!isInit) {
			Debug.Log("!isInit");
			// 初期化が終わっていない場合.
			CallFBInit();
			// Waits a fixed second, not for OnInitComplete. If init is still pending, the check
			// after BR_Check fails and the receiver gets false.
			yield return new WaitForSeconds(waitInterval);
		}
		// |--ログインの確認
		if (!FB.IsLoggedIn)
		{
			// ログインしていない場合.
			CallFBLogin();
			yield return new WaitForSeconds(waitInterval);
			// The user may take longer over the login dialog: waits for LoginCallback.
			while (isLoginWaiting) {
				yield return new WaitForSeconds(waitInterval);
			}
		}
	}

	// 投稿完了を待つ.
	private IEnumerator BR_WaitingForPost()
	{
		while (!BR_IsPostCompleted)
		{
			yield return new WaitForSeconds(waitInterval);
		}
	}

	// 初期化関連のメソッド
	/// <summary>
	/// 初期化(Init)メソッド. 各種初期化を行います.
	/// メソッド内に記述しているメソッドを、Awakeなど立ち上がり部分で呼んでください.
	/// </summary>
	private void CallFBInit()
	{
		Debug.Log("CallFBInit");
		FB.Init(OnInitComplete, OnHideUnity);
	}

	/// <summary>
	/// Raises the initialize complete event.
	/// </summary>
	private void OnInitComplete()
	{
		// The only place isInit becomes true.
		isInit = true;
	}
	
	/// <summary>
	/// Raises the hide unity event.
	/// </summary>
	/// <param name="isGameShown">If set to <c>true</c> is game shown.</param>
	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// Pauses the game while the SDK hides Unity and restores normal speed when it is shown
			// again.
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}

	// ログイン関連のメソッド
	/// <summary>
	/// ログイン(Login)メソッド.
	/// </summary>
	private void CallFBLogin()
	{
		Debug.Log ("CallFBLogin");
		isLoginWaiting = true;
		FB.Login("email,publish_actions", LoginCallback);
	}

	private void LoginCanceling()
	{
		StopCoroutine("BR_Check");
	}

	// ログイン後の処理
	private void LoginCallback(FBResult result)
	{
		isLoginWaiting = false;
		if (result.Error != null)
		{
			LoginCanceling();
			// エラー表示を行いたい場合
		}
		else if (!FB.IsLoggedIn)
		{
			LoginCanceling();
			// ログインしなかった場合
		}
		else
		{
			// ログインした場合
		}
	}

	// ログアウト関連のメソッド
	/// <summary>
	/// ログアウト(Logout)メソッド.
	/// </summary>
	private void CallFBLogout()
	{
		FB.Logout();
	}
}
