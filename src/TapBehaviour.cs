using UnityEngine;

/// <summary>
/// Put on an object with a collider to make it tappable. TouchHandler calls these as the finger
/// goes down on it, stays on it, slides off it, and comes up; each passes the tap on to the
/// nearest ButtonGroup in this object or its parents.
/// </summary>
public class TapBehaviour : MonoBehaviour
{
	public virtual void TapDown(ref RaycastHit iHit)
	{
		ButtonGroup lGroup = getButtonGroup();
		if (lGroup) {
			lGroup.TapDown(this);
		}
	}

	public virtual void TapPress(ref RaycastHit iHit)
	{
		ButtonGroup lGroup = getButtonGroup();
		if (lGroup) {
			lGroup.TapPress(this);
		}
	}

	/// <summary>
	/// The finger slid off while pressing; nothing more comes for that touch.
	/// </summary>
	public virtual void TapPressCancel(ref RaycastHit iHit)
	{
		ButtonGroup lGroup = getButtonGroup();
		if (lGroup) {
			lGroup.TapPressCancel(this);
		}
	}

	public virtual void TapUp(ref RaycastHit iHit)
	{
		ButtonGroup lGroup = getButtonGroup();
		if (lGroup) {
			lGroup.TapUp(this);
		}
	}

	/// <summary>
	/// The finger came up still over this object.
	/// </summary>
	public virtual void Tapped(ref RaycastHit iHit)
	{
		ButtonGroup lGroup = getButtonGroup();
		if (lGroup) {
			lGroup.Tapped(this);
		}
	}

	/// <summary>
	/// Taps only arrive through the TouchHandler, so a tappable object makes sure one runs.
	/// </summary>
	protected virtual void Awake()
	{
		SingletonMonoBehaviour<TouchHandler>.GetInstance();
	}

	/// <summary>
	/// Looked up at each tap, since buttons are often put under their group after they wake up.
	/// </summary>
	private ButtonGroup getButtonGroup()
	{
		for (Transform lTransform = transform; lTransform != null; lTransform = lTransform.parent) {
			ButtonGroup lGroup = lTransform.GetComponent<ButtonGroup>();
			if (lGroup) {
				return lGroup;
			}
		}
		return null;
	}
}
