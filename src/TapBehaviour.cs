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
		passOn(iGroup => iGroup.TapDown(this));
	}

	public virtual void TapPress(ref RaycastHit iHit)
	{
		passOn(iGroup => iGroup.TapPress(this));
	}

	/// <summary>
	/// The finger slid off while pressing; nothing more comes for that touch.
	/// </summary>
	public virtual void TapPressCancel(ref RaycastHit iHit)
	{
		passOn(iGroup => iGroup.TapPressCancel(this));
	}

	public virtual void TapUp(ref RaycastHit iHit)
	{
		passOn(iGroup => iGroup.TapUp(this));
	}

	/// <summary>
	/// The finger came up still over this object.
	/// </summary>
	public virtual void Tapped(ref RaycastHit iHit)
	{
		passOn(iGroup => iGroup.Tapped(this));
	}

	/// <summary>
	/// Taps only arrive through the TouchHandler, so a tappable object makes sure one runs.
	/// </summary>
	protected virtual void Awake()
	{
		SingletonMonoBehaviour<TouchHandler>.GetInstance();
	}

	/// <summary>
	/// Hands the tap to the nearest ButtonGroup in this object or its parents, if any. Looked up at
	/// each tap, since buttons are often put under their group after they wake up.
	/// </summary>
	private void passOn(System.Action<ButtonGroup> iCall)
	{
		for (Transform lTransform = transform; lTransform != null; lTransform = lTransform.parent) {
			ButtonGroup lGroup = lTransform.GetComponent<ButtonGroup>();
			if (lGroup) {
				iCall(lGroup);
				return;
			}
		}
	}
}
