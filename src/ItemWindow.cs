/*
 * Shows one item's window-UI prefab inside dialogUILocator. On close it moves toward the slot that
 * holds that item, or closes in place at once when no slot holds it. Opening replaces any earlier
 * icon before the base window animates.
 */
using UnityEngine;

public class ItemWindow : UIWindow {
	
	private const float TRANSITION_TIME = 0.1f;

	public Transform dialogUILocator;

	private UI_ItemIcon mItemIcon;

	public Item getDialogItem(){
		return mItemIcon.GetData<Item>();
	}

	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iMoveFrom, Vector3 iMoveTo, float iTime, Item iItem){
		setItemIcon(iItem);
		base.open(iResumeObject, iReactionType, iMoveFrom, iMoveTo, iTime);
	}
	
	public override void close(){
		this.close(getDialogItem());
	}

	public void close(Item iItem){
		ItemSlot mItemSlot = Menu_ItemSlot.getInstamce().getItemSlot(iItem);
		
		if(mItemSlot == null){
			// Equal start and end points with zero duration make the close immediate.
			base.close(base.transform.position, base.transform.position, 0);
		}else{
			base.close(base.transform.position, mItemSlot.transform.position, TRANSITION_TIME);
		}
	}

	protected override void Awake(){
		base.Awake();
	}

	private void setItemIcon(Item iItem){
		if(mItemIcon){
			Destroy(mItemIcon.gameObject);
		}

		// iItem must not be null; ItemTextWindow calls open only after its own null check.
		UI_ItemIcon miPrefab = iItem.GetWindowUIResource<UI_ItemIcon>();
		mItemIcon = Instantiate(miPrefab) as UI_ItemIcon;
		mItemIcon.transform.parent = dialogUILocator;
		mItemIcon.transform.localPosition = Vector3.zero;
		mItemIcon.transform.localScale = Vector3.one;

		mItemIcon.SetItem(iItem);

		miPrefab = null;
		Resources.UnloadAsset(miPrefab);
	}
}
