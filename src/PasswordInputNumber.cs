/*
 * A number-input button for a numbered padlock. After the base input handling, each tap asks the
 * nearest padlock gimmick at or above this object to check its lock, and then plays the configured
 * tap sound.
 */
using UnityEngine;
using BR;

public class PasswordInputNumber : InputNumber
{
	public SEList tapButtonSE;
	private Gimmick_PadLockWithNumbers mInputedHandler;
	private SoundManager mSoundManager;

	public override void OnButtonActionHandler(TapBehaviour iTapBehaviour)
	{
		base.OnButtonActionHandler(iTapBehaviour);
		this.mInputedHandler.lockCheck();
		this.mSoundManager.PlaySE(tapButtonSE);
	}

	protected override void Awake() {
		base.Awake();
		this.setInputedHandler();
		this.mSoundManager = SingletonMonoBehaviour<SoundManager>.GetInstance();
	}
	
	private void setInputedHandler()
	{
		// Walks from this object up through its parents and keeps the first
		// Gimmick_PadLockWithNumbers found; if there is none, the handler stays null.
		Transform targetObject = this.transform;

		while (targetObject != null)
		{
			this.mInputedHandler = targetObject.GetComponent<Gimmick_PadLockWithNumbers>();
			if (this.mInputedHandler != null) { break; }
			targetObject = targetObject.parent;
		}
	}
}
