/*
 * Door that toggles on tap once unlocked, playing useItemSE. Unlocked means the checkItemID item
 * is used or missing, or isSelectItem returns true for it. Locked taps play lockSE, and Awake
 * starts it closed.
 */
using UnityEngine;

public class Gimmick_TappedOpenClose_UseItem : Gimmick_TappedOpenClose
{
	public int checkItemID;
	public SEList lockSE;								// ロックされている時のSE
	public SEList useItemSE;

	//TAPされた時の処理
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
		// ロックされていたら
		if ( !isUnlocked () ) {
			playSE ( lockSE );
		}else{
			playSE ( useItemSE );
			base.Tapped ( iTapBehaviour );
		}
	}

	private bool isUnlocked ()
	{
		if( isUsedCheckItem() ){
			return true;
		}

		return isOpenLock();
	}

	private bool isUsedCheckItem(){
		Item lockItem = SingletonMonoBehaviour<Items>.GetInstance ().GetItem ( checkItemID );
		if ( lockItem == null ) {
			return true;
		}
		return lockItem.isUsed ();
	}

	private bool isOpenLock(){
		return isSelectItem (SingletonMonoBehaviour<Items>.GetInstance().GetItem(checkItemID),true);
	}

	protected override void Awake ()
	{
		base.Awake ();
		close ();
	}
}
