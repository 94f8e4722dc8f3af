/*
 * A game-over menu that sends Btn_Title to the title scene and Btn_Continue to the main scene.
 */
using UnityEngine;

public class Menu_GameOver : BRTransitionMenu {

	private bool mIsTapped; 

	public override void OnButtonActionHandler(BRMenuButton iButton){
		if(mIsTapped){
			return;
		}
		if(iButton.name == "Btn_Title")
		{
			SingletonMonoBehaviour<SceneManager>.GetInstance().changeScene(Scene.TITLE);
			SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.BUTTON_SELECT);
			// The flag is never cleared, so only the first press is acted on.
			mIsTapped = true;
		}else
		if(iButton.name == "Btn_Continue")
		{
			SingletonMonoBehaviour<SceneManager>.GetInstance().changeScene(Scene.MAIN);
			SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.BUTTON_SELECT);
			mIsTapped = true;
		}
	}

	protected override void Awake(){
		mIsTapped = false;
		base.Awake();
	}
}
