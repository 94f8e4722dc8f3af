/*
 * Returns to the title scene when the button named "Btn_Home" is pressed and plays the select
 * sound; mInputed then ignores further presses.
 */
using UnityEngine;
public class Menu_Main : BRMenu
{
	private bool	mInputed = false;
	
	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		if (mInputed) {
			return;
		}
		if (iButton.name == "Btn_Home") 
		{
			SingletonMonoBehaviour<SceneManager>.GetInstance ().changeScene (Scene.TITLE);
			SingletonMonoBehaviour<SoundManager>.GetInstance ().PlaySE (SEList.BUTTON_SELECT);
			mInputed = true;
		}
	}
	
	void Awake ()
	{
		mInputed = false;
	}
}
