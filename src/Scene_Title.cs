/*
 * Title screen: initialisation fades out from white, shows the banner, starts the title music,
 * hides both menu buttons and puts the logo at its start position. titleAnimation then slides the
 * logo up and the buttons in. The buttons' colliders stay off until the logo's tween has ended and
 * another half second has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BR;

public class Scene_Title : SingletonMonoBehaviour<Scene_Title>
{
	private TransitionManager mTransitionManager;	
	public Menu_Title menuButton;
	public GameObject TitleLogo;

	// Use this for initialization
	protected override void Initialize ()
	{
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
		this.mTransitionManager.whiteFadeOut();
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewShow();
		AnalyticsWrapper.analyticsTrackView("TITLE");

		SingletonMonoBehaviour<TransitionManager>.GetInstance().whiteFadeOut();
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlayBGM(BGMList.TITLE, 0.7f, 0.1f);

		this.menuButton.startButton.SetActive(false);
		this.menuButton.continueButton.SetActive(false);

		// Start position for the logo; titleAnimation tweens its local y from here to 350.
		this.TitleLogo.transform.localPosition = new Vector3(0,-122,-1);
	}

	/**
	 * アニメーション
	 */
	public IEnumerator titleAnimation()
	{
		//タイトルロゴを移動
		iTween.MoveTo(this.TitleLogo, iTween.Hash("y", 350,"time", 2,"islocal",true,"easetype",iTween.EaseType.easeOutSine));
		
		yield return new WaitForSeconds(1.0f);
		
		//ボタンを移動
		iTween.MoveTo(this.menuButton.startButton, iTween.Hash("x", -140,"time", 1,"islocal",true,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(this.menuButton.continueButton, iTween.Hash("x", 140,"time", 1,"islocal",true,"easetype",iTween.EaseType.linear));
		// Colliders are off so the buttons can't be tapped while they slide in.
		this.menuButton.startButton.collider.enabled = false;
		this.menuButton.continueButton.collider.enabled = false;
		
		//ボタンのアクティブ状態をセット
		this.menuButton.startButton.SetActive(true);
		this.menuButton.continueButton.SetActive(true);
		
		//アニメーション中終わるまで待機
		iTween mItween = this.TitleLogo.GetComponent<iTween>();
		
		while (mItween != null)
		{
			yield return null;
		}
		
		//ボタンをで行ける状態に
		yield return new WaitForSeconds(0.5f);
		this.menuButton.startButton.collider.enabled = true;
		this.menuButton.continueButton.collider.enabled = true;
	}

}
