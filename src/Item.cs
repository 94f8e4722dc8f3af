/*
 * A serializable item definition with data fields and two pieces of progress state, unlocked and
 * use count. load and save copy that state to and from the save store. use() counts a use only
 * while the item is unlocked and not used up. The resource getters pass StringID to the path-based
 * loaders in Items.
 */
using UnityEngine;
using SaveData = SharedWisePreference;

[System.Serializable]
public class Item : IIdentifiable<int> {

	// ID -- アイテム固有のID
	public int ID;
	
	// StringID -- アイテム固有の文字列ID
	public string StringID;
	
	// Name -- アイテム名(任意)
	public string Name;
	
	// Comment -- アイテムの説明(任意)
	public string Comment;

	// SlotID -- 入手時にスロットに置く位置。　(-1にすると、右下に表示される)
	public int SlotID;

	// MaxUseCount -- 使用回数。　(何回キャラクターに当てても、ゲージが増えるモノはここ。たとえば空き缶とか)
	public int MaxUseCount;

	// IsUnLock -- 使用可能フラグ
	[SerializeField]
	private bool mIsUnLock;
	
	// UseCount -- 使用した回数
	[SerializeField]
	private int mUseCount;

	// Get : アイテム固有のID
	public int getID(){
		return ID;
	}

	// Get : アイテム固有の文字列ID
	public string getStringID(){
		return StringID;
	}

	// Get : アイテム固有名
	public string getName(){
		return Name;
	}

	// Get : アイテム固有のスロットID
	public int getSlotID(){
		return SlotID;
	}

	// Get : アイテムの説明文
	public string getComment(){
		return Comment;
	}
	
	// Set : 「使用可能」の設定
	public void setUnLock(bool iIs){
		mIsUnLock = iIs;
	}

	// Is : 「使用可能」判定
	public bool isUnLock(){
		return mIsUnLock;
	}


	// Is : 「もう、使用回数、使わない」判定
	public bool isUseFinish(){
		// With MaxUseCount 0, a fresh item (mUseCount 0) already counts as finished.
		return mUseCount >= MaxUseCount;
	}
	
	// Is : 「使用回数がやられている」判定
	public bool isUsed(){
		return mUseCount > 0;
	}
	
	// method : 「使用回数」が決まりきっているアイテム
	public bool use(){
		if(!isUnLock()){
			return false;
		}
		if(isUseFinish()){
			return false;
		}
		// The count rises only after both checks, so this method never pushes mUseCount past
		// MaxUseCount.
		mUseCount++;
		return true;
	}

	// method : アイテム固有のリソースを取得する
	public T_TYPE GetResource<T_TYPE>() where T_TYPE :  Object{
		return Items.GetResource<T_TYPE> ( this.StringID );
	}
	
	// method : アイテムアイコンのリソースを取得する
	public T_TYPE GetIconResource<T_TYPE>() where T_TYPE :  Object{
		return Items.GetIconResource<T_TYPE> ( this.StringID );
	}
	
	// method : アイテムウィンドウUIのリソースを取得する
	public T_TYPE GetWindowUIResource<T_TYPE>() where T_TYPE :  Object{
		return Items.GetWindowUIResource<T_TYPE> ( this.StringID );
	}

	public void load(SaveData iSaveData){
		// "{0:000}" pads the ID to three digits, so ID 7 gives the key ITEM_007. Entries that are
		// missing load as locked and unused.
		string mKey = string.Format("ITEM_{0:000}", getID());
		mIsUnLock = iSaveData.get(mKey, KEY_UNLOCK, false);
		mUseCount = iSaveData.get(mKey, KEY_USE_COUNT, 0);
	}
	public void save(SaveData iSaveData){
		string mKey = string.Format("ITEM_{0:000}", getID());
		iSaveData.set(mKey, KEY_UNLOCK, isUnLock());
		iSaveData.set(mKey, KEY_USE_COUNT, mUseCount);
	}
	private const string KEY_UNLOCK = "unlock";
	private const string KEY_USE_COUNT = "useCount";
	private const string SAVE_KEY = "ITEM";
	private const string PREFIX_FORMAT = "{0:000}";
}
