/*
 * Posts a fixed promotional message to social networks. The "FaceBook" and "Twitter" buttons each
 * play the select sound, record an analytics event and build the post from the message plus a
 * hashtag. For Twitter the store link is appended to the text. For Facebook the title, text and
 * link go separately, with this object, to the FBPostPlugin on the same object.
 */
using UnityEngine;

public class Menu_Sns : BRMenu
{
	private const string POST_MESSEGE_MAIN
		= "【脱出ゲーム・スフィアルーム】黒い球体のナゾを解き明かし部屋から脱出セヨ！ ";
	
	private SoundManager mSoundManager;
	private FBPostPlugin mFbPostPlugin;
	
	void Awake ()
	{
		mSoundManager = SingletonMonoBehaviour<SoundManager>.GetInstance ();
		mFbPostPlugin = GetComponent<FBPostPlugin> ();
	}

	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		if (iButton.name == "FaceBook") {
			mSoundManager.PlaySE (SEList.BUTTON_SELECT);
			AnalyticsWrapper.analyticsTrackEvent ("BTN FaceBook", "SNS MENU", string.Empty, 0);
			contributeFacebook ();
		} else if (iButton.name == "Twitter") {
			mSoundManager.PlaySE (SEList.BUTTON_SELECT);
			AnalyticsWrapper.analyticsTrackEvent ("BTN Twitter", "SNS MENU", string.Empty, 0);
			contributeTwitter ();
		}
	}
	
	public void contributeTwitter ()
	{
		string _post = POST_MESSEGE_MAIN + "\n#sphere_room";
		SnsPlugin.openTwitter (_post + "\nhttps://play.google.com/store/apps/details?id=jp.co.dalrimex.sphereRoom");
	}
	
	public void contributeFacebook ()
	{
		string _post = POST_MESSEGE_MAIN + "\n#sphere_room";
		mFbPostPlugin.BR_FacebookPost_ (
			"Sphere Room", 
			_post, 
			"https://play.google.com/store/apps/details?id=jp.co.dalrimex.sphereRoom",
			gameObject
			);
	}

	/// <summary>
	/// Only logs whether the Facebook post succeeded.
	/// </summary>
	private void BR_FBResult (bool iFlg)
	{
		if (iFlg) {
			Debug.Log ("SUCESSEDE");
		} else {
			Debug.Log ("FAILDE");
		}
	}

}
