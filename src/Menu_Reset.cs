/*
 * Confirmation dialog for starting over. "btn_Reset" hides the dialog, resets the save store and
 * timers, and moves to the main scene. "btn_Cancel" shows the title object again and hides the
 * dialog. Both choices record an analytics event. Awake picks the message text by comparing the
 * system language name with "Japanese".
 */
using UnityEngine;
using SaveData = SharedWisePreference;

public class Menu_Reset : BRMenu
{

	public GameObject titleObj;

	public TextMesh Message;

	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		if (iButton.name == "btn_Reset") {
			this.gameObject.SetActive (false);
			SingletonMonoBehaviour<SaveData>.GetInstance ().reset ();
			SingletonMonoBehaviour<TimerManager>.GetInstance ().reset ();
			changeMainScene ();
			AnalyticsWrapper.analyticsTrackEvent ("BTN RESET_YES", "TITLE MENU", string.Empty, 0);
		} else if (iButton.name == "btn_Cancel") {
			this.titleObj.SetActive (true);
			this.gameObject.SetActive (false);
			AnalyticsWrapper.analyticsTrackEvent ("BTN RESET_NO", "TITLE MENU", string.Empty, 0);
		}
	}
	
	private void changeMainScene ()
	{
		SingletonMonoBehaviour<SceneManager>.GetInstance ().changeScene (Scene.MAIN);
		SingletonMonoBehaviour<SoundManager>.GetInstance ().PlaySE (SEList.BUTTON_SELECT);
	}

	private void Awake()
	{
		if (Application.systemLanguage.ToString() == "Japanese") 
		{
			Message.text = "最初からプレイしますか？\r\n（セーブデータはリセットされます）";
		}
		else
		{
			Message.text = "最初からプレイしますか？\r\n（セーブデータはリセットされます）";
		}
	}
	
}
