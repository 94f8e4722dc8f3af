/*
 * An ending menu whose buttons either go to the title or run a white fade that swaps in the title
 * object. mIsTapped blocks input while either action is running. Input starts blocked and is
 * released after the entry animation ends and the review view is shown.
 */
using UnityEngine;
using System.Collections;

public class Menu_Ending : BRTransitionMenu {

	private bool mIsTapped;
	public GameObject TitleObj;
	public GameObject snsObj;
	public Animation mAnimation;

	public override void OnButtonActionHandler(BRMenuButton iButton){
		if(mIsTapped){
			return;
		}
		if(iButton.name == "Btn_Title")
		{
			SingletonMonoBehaviour<SceneManager>.GetInstance().changeScene(Scene.TITLE);
			SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.BUTTON_SELECT);
			mIsTapped = true;
		}else
		if(iButton.name == "Btn_Staff")
		{
			SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.BUTTON_SELECT);
			SingletonMonoBehaviour<TransitionManager>.GetInstance().whiteFadeIN();
			StartCoroutine (staffLoll ());
			mIsTapped = true;
		}
	}

	IEnumerator staffLoll(){
		// The objects are swapped only after the transition leaves its IN state.
		yield return new WaitWhile (() => SingletonMonoBehaviour<TransitionManager>.GetInstance ().isState (TransitionState.IN));
		snsObj.SetActive (false);
		TitleObj.SetActive (true);
		SingletonMonoBehaviour<TransitionManager>.GetInstance().whiteFadeOut();
		yield return new WaitWhile (() => SingletonMonoBehaviour<TransitionManager>.GetInstance ().isState (TransitionState.IN));
		mIsTapped = false;
	}

	IEnumerator checkStartTap(){
		yield return new WaitWhile(() => mAnimation.isPlaying);
		SingletonMonoBehaviour<ReviewView>.GetInstance().ViewReview();
		mIsTapped = false;
	}

	protected override void Awake(){
		// Set before base.Awake, so no press is handled until checkStartTap clears it.
		mIsTapped = true;
		base.Awake();
		StartCoroutine (checkStartTap ());
	}
}
