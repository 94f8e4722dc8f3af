/*
 * Fold-out menu: tapping the open button slides the menu buttons out to the right of it while
 * fading them in, and tapping again slides them back under it while fading them out. mAnimationing
 * blocks taps while the tweens run, and mIsOpen flips only when they finish.
 */
using UnityEngine;
using System.Collections;

public class Menu_SystemButton : BRMenu
{
	private const float BUTTON_SPACE = 100;
	private const float BUTTON_OFFSET = 150;
	private const float OPEN_ANIME_TIME = 0.25f; // sec
	
	public BRMenuButton openButton;
	public BRMenuButton[] menuButtons;
	
	private bool mIsOpen;
	private bool mAnimationing;
	
	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		if (mAnimationing) {
			return;
		}
		if (iButton.name == openButton.name) {
			mAnimationing = true;
			if (mIsOpen) {
				close ();
			} else {
				open ();
			}
		}
	}
	
	private void open ()
	{
		float _basePosX = openButton.transform.position.x;
		for (int i = 0; i < menuButtons.Length; i++) {
			// Buttons spread out from the open button's x: the first at +150, then one every 100,
			// so three buttons end at +150, +250 and +350.
			float _targetPosX = _basePosX + BUTTON_OFFSET + BUTTON_SPACE * i;
			Hashtable	_parameter = new Hashtable ();
			_parameter.Add ("x", _targetPosX);
			_parameter.Add ("time", OPEN_ANIME_TIME);
			_parameter.Add ("oncomplete", "onFinishOpenCloseAnimation");
			_parameter.Add ("oncompletetarget", gameObject);
			_parameter.Add ("easetype", iTween.EaseType.linear);
			iTween.MoveTo (menuButtons [i].gameObject, _parameter);
			iTween.FadeTo (menuButtons [i].gameObject, 1.0f, OPEN_ANIME_TIME);
		}
	}
	
	private void close ()
	{
		float _basePosX = openButton.transform.position.x;
		for (int i = 0; i < menuButtons.Length; i++) {
			Hashtable	_parameter = new Hashtable ();
			// Closing moves every button back to the open button's world x.
			_parameter.Add ("x", _basePosX);
			_parameter.Add ("time", OPEN_ANIME_TIME);
			_parameter.Add ("oncomplete", "onFinishOpenCloseAnimation");
			_parameter.Add ("oncompletetarget", gameObject);
			_parameter.Add ("easetype", iTween.EaseType.linear);
			iTween.MoveTo (menuButtons [i].gameObject, _parameter);
			iTween.FadeTo (menuButtons [i].gameObject, 0.0f, OPEN_ANIME_TIME);
		}
	}
	
	private void onFinishOpenCloseAnimation ()
	{
		// iTween calls this once per button; only the first one ends the slide and flips mIsOpen.
		if (!mAnimationing) {
			return;
		}
		mAnimationing = false;
		mIsOpen = !mIsOpen;
	}
	
	private void Awake ()
	{
		mIsOpen = false;
		mAnimationing = false;
		// Stacks the buttons at local z 1, 2, 3 and so on, and hides them at once with a
		// zero-length fade to match the closed state.
		int _sub = 0;
		foreach (BRMenuButton _button in menuButtons) {
			_sub++;
			_button.transform.localPosition = Vector3.forward * _sub;
			iTween.FadeTo (_button.gameObject, 0.0f, 0.0f);
		}
	}
	
}
