using UnityEngine;

/// <summary>
/// Takes the taps of the TapBehaviours under it. A press (TapDown) is handed to
/// OnButtonActionHandler once; its release (TapUp) to OnTappedExit. Subclasses override the steps
/// they react to (Gimmick_Long also ends its press on TapPressCancel).
/// </summary>
public class ButtonGroup : MonoBehaviour
{
	public virtual void TapDown(TapBehaviour iTapBehaviour)
	{
		OnButtonActionHandler(iTapBehaviour);
	}

	/// <summary>
	/// Each frame the press stays on the button.
	/// </summary>
	public virtual void TapPress(TapBehaviour iTapBehaviour) {}

	public virtual void TapUp(TapBehaviour iTapBehaviour)
	{
		OnTappedExit(iTapBehaviour);
	}

	/// <summary>
	/// The finger came up still over the button.
	/// </summary>
	public virtual void Tapped(TapBehaviour iTapBehaviour) {}

	/// <summary>
	/// The finger slid off the button; nothing more comes for that press.
	/// </summary>
	public virtual void TapPressCancel(TapBehaviour iTapBehaviour) {}

	/// <summary>
	/// The end of a press.
	/// </summary>
	public virtual void OnTappedExit(TapBehaviour iTapBehaviour) {}

	/// <summary>
	/// The start of a press on one of the group's buttons.
	/// </summary>
	public virtual void OnButtonActionHandler(TapBehaviour iTapBehaviour) {}

	/// <summary>
	/// Taps only arrive through the TouchHandler, so a group makes sure one runs.
	/// </summary>
	protected virtual void Awake()
	{
		SingletonMonoBehaviour<TouchHandler>.GetInstance();
	}
}
