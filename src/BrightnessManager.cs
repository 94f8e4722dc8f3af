using UnityEngine;

/// <summary>
/// Shows the room's look for the light switch and the curtain: one object per BrightnessState.
/// The light is on when the light button says so; the curtain is on once its gimmick is finished.
/// </summary>
public class BrightnessManager : SingletonMonoBehaviour<BrightnessManager>
{
	/// <summary>
	/// The object shown in each state, indexed by BrightnessState.
	/// </summary>
	public GameObject[] brightnessObjects;

	/// <summary>
	/// ID of the curtain gimmick (Gimmick_BrightnessCurtain).
	/// </summary>
	public int curtainGimmickID;

	private bool mIsLight;

	public bool isLight()
	{
		return mIsLight;
	}

	public void setLight(bool iIsLight)
	{
		mIsLight = iIsLight;
	}

	/// <summary>
	/// Shows the object of the current state and hides the others.
	/// </summary>
	public void updateState()
	{
		bool lCurtain = Gimmicks.GetInstance().GetGimmick(curtainGimmickID).isFinish();
		BrightnessState lState = mIsLight
			? (lCurtain ? BrightnessState.LIGHT_ON_CURTAIN_ON : BrightnessState.LIGHT_ON_CURTAIN_OFF)
			: (lCurtain ? BrightnessState.LIGHT_OFF_CURTAIN_ON : BrightnessState.LIGHT_OFF_CURTAIN_OFF);
		for (int i = 0; i < brightnessObjects.Length; i++) {
			brightnessObjects[i].SetActive(i == (int)lState);
		}
	}

	/// <summary>
	/// In Start, after every Awake, so the gimmicks are loaded and the room shows its saved state.
	/// </summary>
	private void Start()
	{
		updateState();
	}
}
