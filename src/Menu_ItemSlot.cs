/*
 * Keeps a row of item slots, built at startup from a prefab, and is the one place other menus use
 * to add, remove, select and look up held items. Tapping a slot icon selects it and moves a frame
 * onto it, and a second tap opens or closes the item window for that item. Removing an item
 * normally shifts later items down to close the gap. Slot contents are written to and read from
 * the shared save store under one key per slot ID. Awake must run first, since it sets the static
 * instance and builds the slot dictionary that every other method reads.
 */
using UnityEngine;
using System.Collections.Generic;
using SaveData = SharedWisePreference;

public class Menu_ItemSlot : BRMenu, ISaveLoad
{
	[System.Serializable]
	private class ItemSlotDictionary : Dictionary<int, ItemSlot>{}

	public enum SortMode
	{
		ACQUISITION_ORDER,
		ID_SETTING_ORDER
	}

	private const string SAVE_KEY = "MENU_ITEMSLOT";
	private const string PREFIX_FORMAT = "{0:000}";
	private const string KEY_ITEM = "Item";

	private static Menu_ItemSlot sInstance;

	public SortMode sortMode = SortMode.ACQUISITION_ORDER;
	public Transform itemSlotsRoot;
	public Transform selectFrame;
	public int slotNum						= 1;
	public float slotSpace					= 101;
	public bool itemSet_ForceMode			= true;

	/// <summary>
	/// Keyed by slot ID, 1 through slotNum, in the order the slots are laid out along x.
	/// </summary>
	private ItemSlotDictionary mItemSlotDictionary;
	private Items mItems;
	private ItemSlot mSelectedItemSlot;
	private UIWindowManager mUIWindowManager;

	void ISaveLoad.save (SaveData iSaveData)
	{
		foreach (ItemSlot slot in mItemSlotDictionary.Values) {
			// Slot IDs are zero-padded to three digits, so slot 1 is stored in container
			// "MENU_ITEMSLOT_001" under key "Item"; an empty slot stores an empty string.
			string containorName = string.Format (SAVE_KEY + "_" + PREFIX_FORMAT, slot.getID ());
			Item item = slot.getItem ();
			string itemID = item != null ? item.getStringID () : string.Empty;
			iSaveData.set (containorName, KEY_ITEM, itemID);
		}
	}

	void ISaveLoad.load (SaveData iSaveData)
	{
		foreach (ItemSlot slot in mItemSlotDictionary.Values) {
			string containorName = string.Format (SAVE_KEY + "_" + PREFIX_FORMAT, slot.getID ());
			string itemID = iSaveData.get (containorName, KEY_ITEM, string.Empty);
			Item item = mItems.GetItem (itemID);
			// A slot is filled only when the saved ID resolves to a known item; otherwise it keeps
			// whatever it already holds.
			if (item != null) {
				slot.setItem (iSaveData.get (containorName, KEY_ITEM, string.Empty));
			}
		}
	}
	
	#region Instance Method

	public static Menu_ItemSlot getInstamce ()
	{
		return sInstance;
	}

	public ItemSlot getItemSlot (int iID)
	{
		// Returns null for IDs outside 1..slotNum instead of throwing.
		return mItemSlotDictionary.ContainsKey (iID) ? mItemSlotDictionary [iID] : null;
	}

	public Item getSelectedItem ()
	{
		if (!mSelectedItemSlot) {
			return null;
		}
		return mSelectedItemSlot.getItem ();
	}

	public bool isSelectedItem (Item iItem)
	{
		return iItem != null && iItem == getSelectedItem ();
	}

	#region For RPC

	//===============================================
	// OnButtonActionHandler
	//===============================================
	public override void OnButtonActionHandler (BRMenuButton iButton)
	{
		if (iButton.name == "Icon") {
			ItemSlot _slot = iButton.transform.parent.GetComponent<ItemSlot> ();
			if (!_slot) {
				return;
			}
			Item _item = _slot.getItem ();
			// 有効なアイテムをクリックした場合
			if (_item != null) {
				// Tapping the already selected slot toggles the item window: if the window is open
				// on this same item it closes and the selection is dropped, otherwise the window
				// opens at the slot. A tap on a different slot only moves the selection.
				if (mSelectedItemSlot == _slot) {
					if (mUIWindowManager.isOpen () && mUIWindowManager.getItemWindowItem () == _item) {
						mUIWindowManager.close ();
						releaseSelectSlot ();
					} else {
						mUIWindowManager.openItemWindow (gameObject, _slot.transform.position, _item);
					}
				} else {
					setSelectSlot (_slot);
				}
			} else {
				// Tapping an empty slot clears the selection.
				releaseSelectSlot ();
			}
		}
	}

	#endregion

	public bool useSelectItem ()
	{
		Item _selectedItem = getSelectedItem ();
		if (_selectedItem == null) {
			return false;
		}
		_selectedItem.use ();
		
		// Items that report they are used up after use() are removed, which also shifts the slots
		// after them down.
		if (_selectedItem.isUseFinish ()) {
			releaseSelectSlot ();
			removeItem (_selectedItem);
		}
		return true;
	}

	public void setSelectSlot (ItemSlot iSlot)
	{
		mSelectedItemSlot = iSlot;
		selectFrame.gameObject.SetActive (true);
		// The frame sits one unit lower in z than the slot (Vector3.back) so the two do not share
		// a depth.
		selectFrame.position = iSlot.transform.position + Vector3.back;
	}

	public void releaseSelectSlot ()
	{
		mSelectedItemSlot = null;
		selectFrame.gameObject.SetActive (false);
	}

	/// <summary>
	/// Add the item.
	/// </summary>
	/// <param name="iItemID">Item ID</param>
	public void addItem (int iItemID)
	{
		addItem (mItems.GetItem (iItemID));
	}

	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <param name="iItemID">Item ID String.</param>
	public void addItem (string iItemID)
	{
		addItem (mItems.GetItem (iItemID));
	}
	
	public void addItem (Item iItem)
	{
		// In acquisition order the item takes the first empty slot; otherwise it goes to the slot
		// ID the item itself carries.
		if (sortMode == SortMode.ACQUISITION_ORDER) {
			setItem_AcquisitionOrderMode (iItem);
		} else {
			addItem (iItem, iItem.getSlotID ());
		}
	}

	public void addItem (string iItemID, int iSlotID)
	{
		addItem (mItems.GetItem (iItemID), getItemSlot (iSlotID));
	}
	
	public void addItem (Item iItem, int iSlotID)
	{
		addItem (iItem, getItemSlot (iSlotID));
	}
	
	public void addItem (Item iItem, ItemSlot iSlot)
	{
		addItem (iItem, iSlot, itemSet_ForceMode);
	}
	
	public void addItem (Item iItem, ItemSlot iSlot, bool iForce)
	{
		// Without force an occupied slot is left as is and no analytics event is sent; with force
		// the new item is handed to the slot even when one is already there.
		if (!iForce && iSlot.getItem () != null) {
			Debug.Log ("Slot is already used");
			return;
		}
		iSlot.setItem (iItem, iForce);
		AnalyticsWrapper.analyticsTrackEvent (iItem.getStringID (), "ADD ITEM", string.Empty, 0);
	}

	/// <summary>
	/// Removes the item.
	/// </summary>
	/// <param name="iSlotID">Itemslot ID</param>
	public void removeItem (int iSlotID)
	{
		// Uses the dictionary indexer directly, so an ID with no slot throws KeyNotFoundException,
		// unlike getItemSlot.
		removeItem (mItemSlotDictionary [iSlotID]);
	}
	
	public void removeItem (ItemSlot iSlot)
	{
		iSlot.removeItem ();
	}
	
	/// <summary>
	/// Removes the item.
	/// </summary>
	/// <returns>Removed itemslot ID</returns>
	/// <param name="iKeyItem">Item ID</param>
	public int removeItem (string iKeyItem)
	{
		return removeItem (mItems.GetItem (iKeyItem));
	}
	
	/// <summary>
	/// Removes the item.
	/// </summary>
	/// <returns>Removed slot's ID</returns>
	/// <param name="iKeyItem">Key item</param>
	public int removeItem (Item iKeyItem)
	{
		return removeItem (iKeyItem, false);
	}
	
	/// <summary>
	/// Returns the freed slot's ID, or 0 when the item is null or no slot holds it.
	/// </summary>
	public int removeItem (Item iKeyItem, bool iIsRelease)
	{
		if (iKeyItem == null) {
			return 0;
		}
		ItemSlot _removedSlot = getItemSlot (iKeyItem);
		if (_removedSlot == null) {
			return 0;
		}
		if (_removedSlot.getID () == 0) {
			return 0;
		}
		// The selection is dropped here only if it was this item; iIsRelease drops any selection.
		if (getSelectedItem () == iKeyItem) {
			releaseSelectSlot ();
		}

		_removedSlot.removeItem ();
		
		if (iIsRelease) {
			releaseSelectSlot ();
		}
		
		// Example: four slots holding A, B, C, D; removing B empties slot 2, then i=2 moves C into
		// slot 2 and i=3 moves D into slot 3, leaving A, C, D, empty. The last i is Count−1, so
		// i+1 never passes the last slot ID.
		for (int i = _removedSlot.getID (); i < mItemSlotDictionary.Count; i++) {
			if (mItemSlotDictionary [i + 1].getItem () != null) {
				mItemSlotDictionary [i].setItem (mItemSlotDictionary [(i + 1)].getItem ());
				mItemSlotDictionary [(i + 1)].removeItem (false);
			}
		}
	
		return _removedSlot.getID ();
	}
	
	public void itemSlotSort (int aSlotID)
	{
		Debug.Log ("itemSlotSort");
		// One forward pass that fills an empty slot from the slot right after it; starting at 1 on
		// A, empty, C, D gives A, C, D, empty.
		for (int i = aSlotID; i < mItemSlotDictionary.Count; i++) {
			if (mItemSlotDictionary [i].getItem () == null 
			    && mItemSlotDictionary [(i + 1)].getItem () != null) {
				mItemSlotDictionary [i].setItem (mItemSlotDictionary [(i + 1)].getItem ());
				mItemSlotDictionary [(i + 1)].removeItem (false);
			}
		}
	}
	
	public int removeItemNotSort (string iKeyItem)
	{
		return removeItemNotSort (mItems.GetItem (iKeyItem));
	}
	
	public int removeItemNotSort (Item iKeyItem)
	{
		return removeItemNotSort (iKeyItem, false);
	}
	
	/// <summary>
	/// Same checks and selection handling as removeItem, but the gap is left in place; itemSlotSort
	/// can close it later.
	/// </summary>
	public int removeItemNotSort (Item iKeyItem, bool iIsRelease)
	{
		if (iKeyItem == null) {
			return 0;
		}
		ItemSlot _removedSlot = getItemSlot (iKeyItem);
		if (_removedSlot == null) {
			return 0;
		}
		if (_removedSlot.getID () == 0) {
			return 0;
		}
		
		if (getSelectedItem () == iKeyItem) {
			releaseSelectSlot ();
		}
		
		_removedSlot.removeItem ();
		
		if (iIsRelease) {
			releaseSelectSlot ();
		}
		return _removedSlot.getID ();
	}
	
	public int getItemslotID (Item iKeyItem)
	{
		// The item must be in a slot, because getItemSlot returns null when no slot holds it.
		return getItemSlot (iKeyItem).getID ();
	}
	
	public ItemSlot getItemSlot (Item iKeyItem)
	{
		// Scans the slots in dictionary enumeration order and returns the first one whose item
		// compares equal to iKeyItem.
		ICollection<ItemSlot> values = mItemSlotDictionary.Values;
		foreach (ItemSlot _slot in values) {
			if (_slot.getItem () == iKeyItem) {
				return _slot;
			}
		}
		return null;
	}
	
	#endregion
	
	#region For AcquisitionOrder
	
	private void setItem_IDSettingOrderMode (string iItemID)
	{
		Item _item = mItems.GetItem (iItemID);
		setItem_IDSettingOrderMode (_item, _item.getSlotID ());
	}
	
	private void setItem_IDSettingOrderMode (string iItemID, int iSlotID)
	{
		setItem_IDSettingOrderMode (mItems.GetItem (iItemID), getItemSlot (iSlotID));
	}
	
	private void setItem_IDSettingOrderMode (Item iItem, int iSlotID)
	{
		setItem_IDSettingOrderMode (iItem, getItemSlot (iSlotID));
	}
	
	private void setItem_IDSettingOrderMode (Item iItem, ItemSlot iSlot)
	{
		setItem_IDSettingOrderMode (iItem, iSlot, itemSet_ForceMode);
	}
	
	/// <summary>
	/// Same occupancy check as the three-argument addItem, but no analytics event is sent.
	/// </summary>
	private void setItem_IDSettingOrderMode (Item iItem, ItemSlot iSlot, bool iForce)
	{
		if (!iForce && iSlot.getItem () != null) {
			Debug.Log ("Slot is already used");
			return;
		}
		iSlot.setItem (iItem, iForce);
	}
	
	private void setItem_AcquisitionOrderMode (string iItemID)
	{
		setItem_AcquisitionOrderMode (mItems.GetItem (iItemID));
	}
	
	private void setItem_AcquisitionOrderMode (Item iItem)
	{
		// Slots are checked from ID 1 upward; when all are full the item is not placed and only a
		// log line is written.
		for (int i = 1; i < (mItemSlotDictionary.Count + 1); i++) {
			if (mItemSlotDictionary [i].getItem () == null) {
				mItemSlotDictionary [i].setItem (iItem);
				return;
			}
		}
		Debug.Log ("ERROER: ITEM SLOT SIZE ORVER");
	}
	
	#endregion
	
	private void Awake ()
	{
		// A second instance destroys itself and skips all setup.
		if (!setupSingleton ()) {
			return;
		}
		mUIWindowManager	= SingletonMonoBehaviour<UIWindowManager>.GetInstance ();
		mItems = SingletonMonoBehaviour<Items>.GetInstance ();
		setupSelect ();
		setupItemSlot ();

		// The slots are built before the bar registers with the save store and asks it to load,
		// since the load callback walks the slot dictionary.
		SingletonMonoBehaviour<SaveData>.GetInstance ().addRegister (SAVE_KEY, this);
		SingletonMonoBehaviour<SaveData>.GetInstance ().load (SAVE_KEY);

	}

	private void setupSelect ()
	{
		mSelectedItemSlot = null;
		selectFrame.gameObject.SetActive (false);
	}
	
	private bool setupSingleton ()
	{
		// Unity's object truth test treats a destroyed instance as absent.
		if (sInstance) {
			Destroy (gameObject);
			return false;
		}
		sInstance = this;
		return true;
	}
	
	private void setupItemSlot ()
	{
		mItemSlotDictionary = new ItemSlotDictionary ();
		ItemSlot _itemSlot = Resources.Load<ItemSlot> ("UIs/ItemSlot");
		// Each clone gets ID i+1 and sits i*slotSpace along x under itemSlotsRoot; with the
		// default spacing of 101, slot 3 ends at local x 202, z −1.
		for (int i = 0; i < slotNum; i++) {
			ItemSlot _cloneSlot = Instantiate (_itemSlot) as ItemSlot;
			_cloneSlot.setID (i + 1);
			mItemSlotDictionary.Add (i + 1, _cloneSlot);

			float _localPosX = i * slotSpace;
			_cloneSlot.transform.parent	= itemSlotsRoot;
			_cloneSlot.transform.localPosition = new Vector3 (_localPosX, 0, -1);
		}

		_itemSlot = null;
		Resources.UnloadAsset (_itemSlot);
	}
	
	private void OnDestroy ()
	{
		SaveData _saveData = SingletonMonoBehaviour<SaveData>.GetInstance ();
		// A duplicate bar that destroyed itself leaves the first bar's registration in place.
		if (_saveData && sInstance == this) {
			_saveData.removeRegister (SAVE_KEY);
		}
	}
	
}
