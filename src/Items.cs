/*
 * A singleton catalogue of items. It finds an item by numeric ID through a dictionary, or by
 * string ID by scanning List. Initialize registers the catalogue under ITEMS and loads at once, so
 * unlock and use state is restored when it starts. save and load only pass the call to each item.
 */
using UnityEngine;
using System;
using SaveData = SharedWisePreference;

public class Items : XMLSingleton<Items>, ISaveLoad {

	private const string RESOURCE_PATH_FORMAT = "Items/Item_";
	
	private const string RESOURCE_PATH_FORMAT_ICON =
		"Items/Icons/ItemIcon_";
	
	private const string RESOURCE_PATH_FORMAT_WINDOW_UI =
		"Items/WindowUIs/";

	private const string SAVE_KEY = "ITEMS";

	public Item[] List;

	private ItemDictionary mItemDictionary;

	[Serializable]
	private class ItemDictionary : IIdentifiableDictionary<int, Item>{
		public ItemDictionary( Item[] iList, int iInvalid )
		:base( iList, iInvalid ){}
	}

	void ISaveLoad.save(SaveData iSaveData){
		foreach( Item mItem in this.GetItems() ){
			mItem.save(iSaveData);
		}
	}
	
	void ISaveLoad.load(SaveData iSaveData){
		foreach( Item mItem in this.GetItems() ){
			mItem.load(iSaveData);
		}
	}

	/// <summary>
	/// Loads an item's resource, icon or item window UI by its string ID.
	/// </summary>
	public static T_TYPE GetResource<T_TYPE>(string iStringID) where T_TYPE : UnityEngine.Object{
		// For example, StringID "Key" loads "Items/Item_Key", "Items/Icons/ItemIcon_Key" or
		// "Items/WindowUIs/Key".
		return Resources.Load<T_TYPE>(RESOURCE_PATH_FORMAT + iStringID);
	}

	public static T_TYPE GetIconResource<T_TYPE>(string iStringID) where T_TYPE : UnityEngine.Object{
		return Resources.Load<T_TYPE>(RESOURCE_PATH_FORMAT_ICON + iStringID);
	}

	public static T_TYPE GetWindowUIResource<T_TYPE>(string iStringID) where T_TYPE : UnityEngine.Object{
		return Resources.Load<T_TYPE>(RESOURCE_PATH_FORMAT_WINDOW_UI + iStringID);
	}

	public Item[] GetItems(){
		return this.List;
	}
	
	public Item GetItem(int iID){
		// An unknown ID returns null instead of throwing.
		return this.mItemDictionary.ContainsKey(iID) ?  this.mItemDictionary[iID] : null;
	}
	
	public Item GetItem(string iStringID){
		foreach( Item mItem in this.List ){
			// Equals is called on the argument, so a null iStringID throws. When string IDs
			// repeat, the first match in List order wins.
			if( iStringID.Equals( mItem.getStringID() ) ){
				return mItem;
			}
		}
		return null;
	}

	protected override void Initialize() {
		this.mItemDictionary = new ItemDictionary( List, 0 );
		SingletonMonoBehaviour<SaveData>.GetInstance().addRegister(SAVE_KEY, this);
		SingletonMonoBehaviour<SaveData>.GetInstance().load(SAVE_KEY);
	}
	
	private void OnDestroy(){
		SaveData mSaveData = SingletonMonoBehaviour<SaveData>.GetInstance();
		if(!mSaveData){
			return;
		}
		mSaveData.removeRegister(SAVE_KEY);
	}
}
