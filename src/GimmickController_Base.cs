using UnityEngine;

/// <summary>
/// Base of the gimmick controllers in the views: registers with the GimmickManager under its
/// gimmick ID to hear when other gimmicks change, and takes the taps of its buttons.
/// </summary>
public class GimmickController_Base : ButtonGroup, IIdentifiable<int>
{
	// id -- 担当するギミックのID
	public int id;

	protected GimmickManager mGimmickManager;

	public int getID()
	{
		return id;
	}

	/// <summary>
	/// Called by the GimmickManager when a gimmick's finish flag changed.
	/// </summary>
	public virtual void onOtherGimmickUpdate(Gimmick iFinishedGimmick) {}

	protected void playSE(SEList iSE)
	{
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(iSE);
	}

	/// <summary>
	/// Takes the item out of the item bar.
	/// </summary>
	protected void releaseItemslot(string iItemStringID)
	{
		Menu_ItemSlot.getInstamce().removeItem(iItemStringID);
	}

	/// <summary>
	/// Whether the item is the one selected in the item bar (then it is used).
	/// </summary>
	protected bool isSelectItem(Item iItem, bool iIsDelete)
	{
		return mGimmickManager.isSelectedKeyItem(iItem, iIsDelete);
	}

	protected override void Awake()
	{
		base.Awake();
		mGimmickManager = SingletonMonoBehaviour<GimmickManager>.GetInstance();
		mGimmickManager.addRegister(this);
	}

	private void OnDestroy()
	{
		if (mGimmickManager && mGimmickManager.getGimmickController(id) == this) {
			mGimmickManager.removeRegister(this);
		}
	}
}
