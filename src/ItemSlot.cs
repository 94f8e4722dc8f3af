using UnityEngine;

public class ItemSlot : MonoBehaviour,IIdentifiable<int> {
	
	public Transform iconLocator;
	public SpriteRenderer usedBlind;
	
	// ID : ID
	private int mID;

	// TextureObject : アイテムアイコン
	private UI_ItemIcon mIcon;
	
	// メソッド : IDを取得する
	public int getID(){
		return mID;
	}
	
	// メソッド : IDを設定する
	public void setID( int iID ){
		mID = iID;
	}
	
	// メソッド : 管理アイテムを返す 
	public Item getItem(){
		if( this.mIcon != null ) return this.mIcon.GetItem();
		return null;
	}
	
	/// <summary>
	/// Returns false when no item has this string ID.
	/// </summary>
	public bool setItem(string iItemID){
		return setItem(Items.GetInstance().GetItem(iItemID));
	}
	
	public bool setItem(Item iItem){
		return setItem(iItem, false);
	}
	
	// メソッド : 管理アイテムを変更する 
	public bool setItem(Item iItem, bool iForce){
		// Without iForce, an occupied slot refuses the new item.
		if(!iForce && getItem() != null){
			Debug.Log("this slot is using");
			return false;
		}
		
		if(iItem == null){
			Debug.Log("this itemID is not faound");
			return false;
		}
		
		// Putting an item in a slot also unlocks it, which makes it usable.
		iItem.setUnLock(true);
		
		// A forced item takes the place of the one that was here, which counts no use.
		if(this.mIcon != null){
			this.removeItem(false);
		}
		this.setItemIcon(iItem);
		
		return true;
	}
	
	// メソッド : 管理アイテムを削除する
	public void removeItem(){
		removeItem(true);
	}

	/// <summary>
	/// Removing counts as one use of the item before the icon is destroyed, unless the item only
	/// moves to another slot; mIcon must be set here.
	/// </summary>
	public void removeItem(bool iIsUse){
		Item mItem = this.getItem();
		if(iIsUse && mItem != null){
			mItem.use();
		}
		
		Destroy(mIcon.gameObject);
		this.mIcon = null;
		
		this.usedBlind.gameObject.SetActive(false);
	}

	// Function : Instantiate a icon on this
	private void setItemIcon( Item iItem ){
		UI_ItemIcon miPrefab = iItem.GetIconResource<UI_ItemIcon>();
		this.mIcon = Instantiate(miPrefab) as UI_ItemIcon;
		mIcon.transform.parent = this.iconLocator;
		mIcon.transform.localPosition = Vector3.back;
		
		mIcon.SetItem(iItem);

		miPrefab = null;
		Resources.UnloadAsset(miPrefab);
	}
	
	void Awake(){
		this.usedBlind.gameObject.SetActive(false);
	}
}
