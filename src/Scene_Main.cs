/*
 * Main play scene: initialisation fades out from white, shows the banner, stops the current music,
 * starts the main music two seconds later, starts the game timer and records a view. The timer is
 * stopped when this object is destroyed.
 */
using UnityEngine;

public class Scene_Main : SingletonMonoBehaviour<Scene_Main>
{
	private TransitionManager mTransitionManager;
	private TimerManager mTimerManager;

	// Use this for initialization
	protected override void Initialize ()
	{
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
		this.mTransitionManager.whiteFadeOut();
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewShow();

		SingletonMonoBehaviour<SoundManager>.GetInstance().StopBGM(2f);
		// Invoke looks up playMainSE by name, so renaming that method would quietly stop the music
		// from starting.
		Invoke("playMainSE",2f);


		this.mTimerManager = SingletonMonoBehaviour<TimerManager>.GetInstance();
		this.mTimerManager.start();

		AnalyticsWrapper.analyticsTrackView("MAIN");
	}

	void OnDestroy()
	{
		this.mTimerManager.stop();
	}

	void playMainSE()
	{
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlayBGM(BGMList.MAIN, 0.5f, 0f);
	}

}
