/*
 * Game-over screen: Start hides the button and logo, fades out from white and records a view. A
 * coroutine plays the bomb sound and shows both objects one second later.
 */
using UnityEngine;
using System.Collections;

public class Scene_GameOver : SingletonMonoBehaviour<Scene_GameOver> {

	public GameObject buttonObj;
	public GameObject logoObj;

	void Start () {
		this.buttonObj.SetActive(false);
		this.logoObj.SetActive(false);

		StartCoroutine(this.ViewGameOver());

		AnalyticsWrapper.analyticsTrackView("GAMEOVER");

		SingletonMonoBehaviour<TransitionManager>.GetInstance().whiteFadeOut();
	}

	IEnumerator ViewGameOver()
	{
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.BOMB);
		yield return new WaitForSeconds(1.0f);

		this.buttonObj.SetActive(true);
		this.logoObj.SetActive(true);
	}
}
