/*
 * Reacts to taps on item icons inside the item window by swapping or combining items held in the
 * slot bar. The tapped item's string ID picks a handler. Some handlers replace the tapped item,
 * some combine it with the item currently selected in the slot bar into a new one, and mixed
 * panels split back into their two parts. Every change goes through the slot bar, whose removeItem
 * also shifts later slots down, and a newly made item is shown by reopening the window.
 */
using UnityEngine;
public class Menu_ItemWindow : BRMenu
{
	
	#region Constant

	private const string	PANEL_ID_BLUE		= "Panel_Blue";
	private const string	PANEL_ID_RED		= "Panel_Red";
	private const string	PANEL_ID_YELLOW		= "Panel_Yellow";
	private const string	PANEL_ID_GREEN		= "Panel_Green";
	private const string	PANEL_ID_ORANGE		= "Panel_Orange";
	private const string	PANEL_ID_PURPLE		= "Panel_Purple";

	#endregion

	private static Menu_ItemWindow sInstance;

	private Items mItems;
	private Menu_ItemSlot mMenu_ItemSlot;
	private UIWindowManager mUIWindouManager;
	
	#region Instance Method

	public static Menu_ItemWindow getInstamce ()
	{
		return sInstance;
	}

	public override void OnButtonActionHandler (ButtonGroup iButtonGroup)
	{
		base.OnButtonActionHandler (iButtonGroup);
		// Only button groups that carry a UI_ItemIcon are routed on; other taps stop after the
		// base handler.
		UI_ItemIcon _windowItem = iButtonGroup.GetComponent<UI_ItemIcon> ();
		if (_windowItem) {
			tappedUIItemAction (iButtonGroup, _windowItem);
		}
	}
	
	private void tappedUIItemAction (ButtonGroup iButtonGroup, UI_ItemIcon iWindowItem)
	{
		Item _item = iWindowItem.GetItem ();
		// IDs with no matching case are ignored.
		switch (_item.getStringID ()) {
			
		// SetReplaceItem Slot
		case "Wrap":
			tapped_Wrap (_item);
			break;
		case "Clener":
			tapped_Clener (_item);
			break;
		// SetReplaceItem Slot
		case "Wrap_set":
			tapped_Wrap_set (_item);
			break;
		
		// Panel
		case PANEL_ID_BLUE:
			tapped_Panel_Blue ();
			break;
		case PANEL_ID_RED:
			tapped_Panel_Red ();
			break;
		case PANEL_ID_YELLOW:
			tapped_Panel_Yellow ();
			break;
			
		// Panel
		case PANEL_ID_GREEN:
			tapped_Panel_Green ();
			break;
		case PANEL_ID_ORANGE:
			tapped_Panel_Orange ();
			break;
		case PANEL_ID_PURPLE:
			tapped_Panel_Purple ();
			break;
			
			
		}
	}
	
	public void tapped_Wrap (Item aWindowItem)
	{
		replaceItem (aWindowItem, "Wrap_set");
	}
	
	public void tapped_Clener (Item iWindowItem)
	{
		string _replaceItemID = "Wrap_set";
		Item _selectedItem = mMenu_ItemSlot.getSelectedItem ();
		// Combining needs the selected slot item to be the counterpart: Clener with "Wrap_set"
		// selected, or "Wrap_set" with Clener selected, both yield "Clener_wrap".
		if (_selectedItem == null || _selectedItem.getStringID () != _replaceItemID) {
			// NoOp
			return;
		}
		replaceMixItem ("Clener_wrap", iWindowItem, _selectedItem);
	}
	
	private void tapped_Wrap_set (Item iWindowItem)
	{
		string _replaceItemID = "Clener";
		Item _selectedItem = mMenu_ItemSlot.getSelectedItem ();
		if (_selectedItem == null || _selectedItem.getStringID () != _replaceItemID) {
			// NoOp
			return;
		}
		replaceMixItem ("Clener_wrap", iWindowItem, _selectedItem);
	}

	// -------------------------------------------------------------------
	// PANEL
	// -------------------------------------------------------------------
	
	// HATE & LOVE ------------------------------
	
	private void tapped_Panel_Blue ()
	{
		// Mixing table shared by the three primary panels: blue with red gives purple, blue with
		// yellow gives green, red with yellow gives orange. Any other selection, including the
		// same colour, does nothing.
		Item _selectedItem = mMenu_ItemSlot.getSelectedItem ();
		if (_selectedItem == null) {
			return;
		}
		// The tapped panel is looked up by its constant ID rather than taken from the window icon.
		Item _createdItem = mItems.GetItem (PANEL_ID_BLUE);
		switch (_selectedItem.getStringID ()) {
		case PANEL_ID_RED:
			replaceMixItem (PANEL_ID_PURPLE, _createdItem, _selectedItem);
			break;
		case PANEL_ID_YELLOW:
			replaceMixItem (PANEL_ID_GREEN, _createdItem, _selectedItem);
			break;
		}
	}
	
	private void tapped_Panel_Red ()
	{
		Item _selectedItem = mMenu_ItemSlot.getSelectedItem ();
		if (_selectedItem == null) {
			return;
		}
		Item _createdItem = mItems.GetItem (PANEL_ID_RED);
		switch (_selectedItem.getStringID ()) {
		case PANEL_ID_BLUE:
			replaceMixItem (PANEL_ID_PURPLE, _createdItem, _selectedItem);
			break;
		case PANEL_ID_YELLOW:
			replaceMixItem (PANEL_ID_ORANGE, _createdItem, _selectedItem);
			break;
		}
	}
	
	private void tapped_Panel_Yellow ()
	{
		Item _selectedItem = mMenu_ItemSlot.getSelectedItem ();
		if (_selectedItem == null) {
			return;
		}
		Item _createdItem = mItems.GetItem (PANEL_ID_YELLOW);
		switch (_selectedItem.getStringID ()) {
		case PANEL_ID_BLUE:
			replaceMixItem (PANEL_ID_GREEN, _createdItem, _selectedItem);
			break;
		case PANEL_ID_RED:
			replaceMixItem (PANEL_ID_ORANGE, _createdItem, _selectedItem);
			break;
		}
	}
	
	// SEPARATE ---------------------------------
	
	private void tapped_Panel_Green ()
	{
		// Splitting removes the mixed panel, clears the selection and closes the window before
		// adding both parts, so the parts land wherever the slot bar's sort mode puts them.
		Item _panel = mItems.GetItem (PANEL_ID_GREEN);
		mMenu_ItemSlot.removeItem (_panel);
		mMenu_ItemSlot.releaseSelectSlot ();
		mUIWindouManager.close ();
		mMenu_ItemSlot.addItem (PANEL_ID_BLUE);
		mMenu_ItemSlot.addItem (PANEL_ID_YELLOW);
	}
	
	private void tapped_Panel_Orange ()
	{
		Item _panel = mItems.GetItem (PANEL_ID_ORANGE);
		mMenu_ItemSlot.removeItem (_panel);
		mMenu_ItemSlot.releaseSelectSlot ();
		mUIWindouManager.close ();
		mMenu_ItemSlot.addItem (PANEL_ID_RED);
		mMenu_ItemSlot.addItem (PANEL_ID_YELLOW);
	}
	
	private void tapped_Panel_Purple ()
	{
		Item _panel = mItems.GetItem (PANEL_ID_PURPLE);
		mMenu_ItemSlot.removeItem (_panel);
		mMenu_ItemSlot.releaseSelectSlot ();
		mUIWindouManager.close ();
		mMenu_ItemSlot.addItem (PANEL_ID_RED);
		mMenu_ItemSlot.addItem (PANEL_ID_BLUE);
	}

	#endregion

	private void useItem (Item iTargetItem, Item iUseItem)
	{
	}

	#region manupulate item

	private void replaceItem (Item iFromeItem, string iToItemID)
	{
		replaceItem (iFromeItem, mItems.GetItem (iToItemID));
	}
	
	private void replaceItem (Item iFromeItem, Item iToItem)
	{
		// Removing first frees a slot, so in acquisition order the new item can take that place.
		mMenu_ItemSlot.removeItem (iFromeItem);
		addItem (iToItem);
	}
	
	private void replaceMixItem (string iToItemID, Item iDialogSelectedItem, Item iUserSelectedItem)
	{
		replaceMixItem (mItems.GetItem (iToItemID), iDialogSelectedItem, iUserSelectedItem);
	}
	
	private void replaceMixItem (Item iToItem, Item iDialogSelectedItem, Item iUserSelectedItem)
	{
		mMenu_ItemSlot.removeItem (iDialogSelectedItem);
		mMenu_ItemSlot.removeItem (iUserSelectedItem);
		addItem (iToItem);
	}
	
	/// <summary>
	/// Adds the result and shows it in the item window at the origin, then clears the slot
	/// selection so no item stays selected.
	/// </summary>
	private void addItem (Item iAddItem)
	{
		mMenu_ItemSlot.addItem (iAddItem);
		mUIWindouManager.openItemWindow (gameObject, Vector3.zero, iAddItem, 0.0f);
		mMenu_ItemSlot.releaseSelectSlot ();
	}
	
	#endregion

	private void Awake ()
	{
		if (!setupSingleton ()) {
			return;
		}
		mItems = SingletonMonoBehaviour<Items>.GetInstance ();
		// Reads the slot bar's static instance once, so Menu_ItemSlot's Awake must already have
		// run for the swap and combine handlers to work.
		mMenu_ItemSlot = Menu_ItemSlot.getInstamce ();
		mUIWindouManager = SingletonMonoBehaviour<UIWindowManager>.GetInstance ();
	}
	
	private bool setupSingleton ()
	{
		// A second instance destroys itself and leaves the first as the singleton.
		if (sInstance) {
			Destroy (gameObject);
			return false;
		}
		sInstance = this;
		return true;
	}
	
}
