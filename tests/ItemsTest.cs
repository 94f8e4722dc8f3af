/*
 * Each test builds a MainScene, drives it with taps and flicks, and reads back what the player
 * would see: the bar as a comma-joined string, the item shown in the open ItemWindow, and the
 * TextWindow text. Saved slots and gimmicks must be set up before mScene.build(), because the test
 * clicks act on the scene as built. restart leaves MAIN and starts a fresh engine on the same save
 * folder, so a test can check what survives a new run. Most tap helpers also run the engine for
 * 0.2 seconds, so the tap's effects have happened before the next assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Picking up items, the item bar and window, combining and splitting, using items on gimmicks.
/// </summary>
public class ItemsTest : GameTest
{
	/// <summary>
	/// Numeric item IDs. usesCountOnTheItem indexes defaultItems() with KEY - 1, so the IDs are
	/// 1-based positions in that array; the bar reports the same items by string ID ("Wrap",
	/// "Clener", "Key").
	/// </summary>
	private const int WRAP = 1, CLENER = 3, KEY = 11;
	private MainScene mScene;

	public ItemsTest()
	{
		// The base constructor has already reset the engine, so the scene filled here belongs to
		// this test alone; restart calls newScene again after its own reset.
		newScene();
	}

	private void newScene()
	{
		mScene = new MainScene();
		// Four slots, so bar() always yields four entries, such as "Key,-,-,-".
		mScene.slotNum = 4;
		// Gimmicks 1 to 6 are registered, which covers every gimmick ID these tests use.
		mScene.gimmicks = () => Enumerable.Range(1, 6).Select(MainScene.gimmick).ToArray();
	}

	/// <summary>
	/// The bar as the player sees it: each slot's icon by item string ID, "-" for an empty slot.
	/// </summary>
	private string bar()
	{
		return string.Join(",", Enumerable.Range(1, mScene.slotNum).Select(i => {
			// Reads the icon under the slot's iconLocator, so a slot whose item was replaced but
			// whose old icon remained would still show up here.
			UI_ItemIcon lIcon = mScene.itemSlot.getItemSlot(i).iconLocator.GetComponentInChildren<UI_ItemIcon>();
			return lIcon ? lIcon.GetItem().getStringID() : "-";
		}));
	}

	/// <summary>
	/// The item shown in the open item window, or null.
	/// </summary>
	private static string shown()
	{
		ItemWindow lWindow = UnityEngine.Object.FindObjectOfType<ItemWindow>();
		return lWindow ? lWindow.GetComponentInChildren<UI_ItemIcon>().GetItem().getStringID() : null;
	}

	private static string text()
	{
		TextWindow lWindow = UnityEngine.Object.FindObjectOfType<TextWindow>();
		// The text of the first TextMesh under the window; null when no TextWindow exists.
		return lWindow ? lWindow.GetComponentInChildren<TextMesh>().text : null;
	}

	/// <summary>
	/// A previous session's save with these items in the first slots.
	/// </summary>
	private static void hold(params string[] iIDs)
	{
		for (int i = 0; i < iIDs.Length; i++) {
			// Keys run MENU_ITEMSLOT_001 and up: hold("Key", "Wrap") writes Key to 001 and Wrap to
			// 002.
			SharedWisePreference.GetInstance().set(string.Format("MENU_ITEMSLOT_{0:000}", i + 1), "Item", iIDs[i]);
		}
	}

	private static void tap(GameObject iObject)
	{
		MainScene.tap(iObject);
		EngineHost.Run(0.2f);
	}

	private void tapSlot(int iSlot)
	{
		// Tapping a slot's icon once selects it and shows the frame; a second tap opens its item
		// window, and a third closes the window and deselects (itemBarAndItemWindow).
		tap(mScene.itemSlot.getItemSlot(iSlot).transform.Find("Icon").gameObject);
	}

	private static void tapShown()
	{
		// Tapping the shown item acts with the selected one: it combines, splits, or does nothing
		// when the pair doesn't fit.
		tap(UnityEngine.Object.FindObjectOfType<ItemWindow>().GetComponentInChildren<UI_ItemIcon>().gameObject);
	}

	private static void flickDown()
	{
		MainScene.flick(0, -200);
		EngineHost.Run(0.2f);
	}

	private static GameObject find(string iName)
	{
		return GameObject.Find(iName);
	}

	private static bool finished(int iID)
	{
		return Gimmicks.GetInstance().GetGimmick(iID).isFinish();
	}

	private static T gimmick<T>(string iName, int iID, float iX) where T : GimmickController_Base
	{
		return MainScene.addGimmick<T>("Wall_1", iName, iID, new Vector3(iX, 300, 0));
	}

	/// <summary>
	/// Leaves MAIN (which saves) and comes back in a new run of the program; iViews fills the view prefabs again.
	/// </summary>
	private void restart(Action iViews)
	{
		// Leaving for TITLE triggers the save. Errors from this first run are checked now because
		// the next line starts a fresh engine.
		SceneManager.GetInstance().changeScene(Scene.TITLE);
		Assert.Empty(EngineHost.Errors);
		EngineHost.Reset();
		// Set again after the reset, as the base constructor does, and pointed at the same folder,
		// so the new run reads the save just written.
		EngineHost.PersistentDataPath = mDataPath;
		newScene();
		// The fresh engine has empty view prefabs, so the gimmicks must be added again before
		// building.
		iViews();
		mScene.build();
	}

	private static GameObject frame()
	{
		return Menu_ItemSlot.getInstamce().selectFrame.gameObject;
	}

	private static bool heard(SEList iSE)
	{
		// True if the SE was played at any point in the test so far, not only by the last tap.
		return EngineHost.AudioLog.Contains(iSE.ToString());
	}

	private static Gimmick_UseItem door(string iName, int iID, float iX)
	{
		Gimmick_UseItem lDoor = gimmick<Gimmick_UseItem>(iName, iID, iX);
		lDoor.useItemID = KEY;
		lDoor.usedItemSE = SEList.OPEN_DOOR;
		lDoor.unUsedItemSE = SEList.LOCKED_DOOR;
		// The text shown when the door is tapped with the wrong item
		// (wrongItemPlaysTheUnusedSoundAndShowsTheComment).
		lDoor.tappedComment = "Locked";
		return lDoor;
	}

	/// <summary>
	/// An open/close gimmick with its open and closed looks.
	/// </summary>
	private static T openClose<T>(string iName, int iID, float iX) where T : Gimmick_OpenClose
	{
		T lGimmick = gimmick<T>(iName, iID, iX);
		lGimmick.openObject = MainScene.child(lGimmick.gameObject, iName + "Open", Vector3.zero);
		lGimmick.closeObject = MainScene.child(lGimmick.gameObject, iName + "Closed", Vector3.zero);
		return lGimmick;
	}

	private static bool isOpen(string iName)
	{
		// GameObject.Find only returns active objects, so this is true only while the open look is
		// active and the closed one inactive.
		return find(iName + "Open") && !find(iName + "Closed");
	}

	[Fact]
	public void pickingUpItems()
	{
		// Kept in a variable so restart can put the same pickup into the rebuilt view.
		Action lViews = () => gimmick<Gimmick_GetItem>("Pickup", 1, 200).getItemID = KEY;
		lViews();
		mScene.build();
		tap(find("Pickup"));
		Assert.Equal("Key,-,-,-", bar());
		Assert.Equal("Key", shown());
		Assert.Equal("About Key", text());
		Assert.Null(find("Pickup"));
		Assert.True(finished(1));

		// A second bar destroys itself and leaves the first one saved.
		new GameObject("Menu_ItemSlot").AddComponent<Menu_ItemSlot>();
		EngineHost.Frame();
		restart(lViews);
		// Gimmick 1 is finished in the save, so the pickup stays gone in the new run.
		Assert.Null(find("Pickup"));
		Assert.Equal("Key,-,-,-", bar());
	}

	[Fact]
	public void keyItemPickupGivesOnlyWithTheKeySelectedIntoTheFirstFreeSlot()
	{
		hold("Key", "PhotoFrame");
		gimmick<Gimmick_GetItem>("Pickup", 1, -200).getItemID = WRAP;
		Gimmick_GetItem_WithKeyItem lLocked = gimmick<Gimmick_GetItem_WithKeyItem>("Locked", 2, 200);
		lLocked.getItemID = CLENER;
		lLocked.keyItemID = "Key";
		lLocked.deleteKeyItem = true;
		lLocked.usedItem = SEList.OPEN_DOOR;
		lLocked.unUsedItem = SEList.LOCKED_DOOR;
		mScene.build();
		tap(find("Pickup"));
		// Key and PhotoFrame fill slots 1 and 2, so Wrap goes to slot 3.
		Assert.Equal("Key,PhotoFrame,Wrap,-", bar());
		flickDown();

		// The wrong item selected: the locked sound, nothing given.
		tapSlot(2);
		tap(find("Locked"));
		Assert.True(heard(SEList.LOCKED_DOOR));
		Assert.False(heard(SEList.OPEN_DOOR));
		Assert.NotNull(find("Locked"));
		Assert.Equal("Key,PhotoFrame,Wrap,-", bar());

		// The key: used up, later items move left, the new one takes the first free slot.
		tapSlot(1);
		tap(find("Locked"));
		Assert.True(heard(SEList.OPEN_DOOR));
		// deleteKeyItem removes Key from slot 1; PhotoFrame and Wrap shift to slots 1 and 2, and
		// Clener takes slot 3.
		Assert.Equal("PhotoFrame,Wrap,Clener,-", bar());
		Assert.Equal("Clener", shown());
		Assert.Null(find("Locked"));
		Assert.True(finished(2));
	}

	[Fact]
	public void waitingPickupGivesAfterItsTimeOrAtOnceWhenItGoes()
	{
		hold("Key", "PhotoFrame");
		string[] lKeys = { "Key", "PhotoFrame" };
		for (int i = 0; i < 2; i++) {
			Gimmick_GetItem_WithKeyItem_Wait lWait = gimmick<Gimmick_GetItem_WithKeyItem_Wait>("Wait" + i, i + 1, i * 400 - 200);
			lWait.getItemID = i == 0 ? WRAP : CLENER;
			lWait.keyItemID = lKeys[i];
			// One second: the tap runs 0.2 s and the next Run 0.5 s, so at 0.7 s the key is
			// already gone but nothing is given yet; the next 0.5 s reaches 1.2 s and Wrap
			// arrives.
			lWait.WaitTimer = 1;
			lWait.deleteKeyItem = true;
		}
		mScene.build();
		tapSlot(1);
		tap(find("Wait0"));
		EngineHost.Run(0.5f);
		Assert.Equal("PhotoFrame,-,-,-", bar());
		Assert.NotNull(find("Wait0"));
		EngineHost.Run(0.5f);
		Assert.Equal("PhotoFrame,Wrap,-,-", bar());
		Assert.Equal("Wrap", shown());
		Assert.Null(find("Wait0"));

		// Leaving the view during the wait gives the item at once.
		flickDown();
		tapSlot(1);
		tap(find("Wait1"));
		// No engine run follows the flick, so the item given here shows that leaving the view ends
		// the wait at once.
		MainScene.flick(-200, 0);
		Assert.Equal("Wrap,Clener,-,-", bar());
		Assert.True(finished(2));
		EngineHost.Run(1);
		Assert.Equal("Wall_4", mScene.currentView());
		Assert.Equal("Wrap,Clener,-,-", bar());
	}

	[Fact]
	public void itemBarAndItemWindow()
	{
		hold("Key", "Wrap");
		mScene.build();
		tapSlot(2);
		Assert.True(frame().activeSelf);
		// The frame sits one unit in front of the selected slot (Vector3.back).
		Assert.Equal(mScene.itemSlot.getItemSlot(2).transform.position + Vector3.back, frame().transform.position);
		Assert.Null(shown());
		tapSlot(2);
		Assert.Equal("Wrap", shown());
		Assert.Equal("About Wrap", text());
		tapSlot(2);
		Assert.Null(shown());
		Assert.Null(text());
		Assert.False(frame().activeSelf);

		// A forced item replaces the one in its slot.
		mScene.itemSlot.addItem("Clener", 1);
		EngineHost.Frame();
		Assert.Equal("Clener,Wrap,-,-", bar());
		// A single icon shows that the forced item replaced the old icon rather than being stacked
		// on it.
		Assert.Single(mScene.itemSlot.getItemSlot(1).iconLocator.GetComponentsInChildren<UI_ItemIcon>());
	}

	[Fact]
	public void windowClosesTowardItsSlotByFlickOrGuideAndAnEmptySlotDeselects()
	{
		hold("Key", "Wrap");
		// Starting in Detail means a flick down could also leave the view; the test checks that it
		// only closes the window.
		mScene.startView = MainScene.DETAIL;
		mScene.build();
		tapSlot(2);
		tapSlot(2);
		tapSlot(3);
		Assert.False(frame().activeSelf);
		Assert.Equal("Wrap", shown());

		// A flick down closes the window, not the view; the item flies back to its slot.
		MainScene.flick(0, -200);
		EngineHost.Frame();
		Vector3 lWay = UnityEngine.Object.FindObjectOfType<ItemWindow>().transform.position;
		// One frame into the close, the window is somewhere between its open position and slot 2,
		// which shows it moves toward its slot.
		Assert.InRange(lWay.x, -148f, -1f);
		Assert.InRange(lWay.y, -499f, 99f);
		EngineHost.Run(0.2f);
		Assert.Null(shown());
		Assert.Equal("CLOSE_WINDOW", EngineHost.AudioLog.Last());
		Assert.Equal("Detail", mScene.currentView());

		tapSlot(1);
		tapSlot(1);
		Assert.Equal("Key", shown());
		tap(mScene.viewerManager.guide_SwipeDown);
		Assert.Null(shown());
		Assert.Equal("Detail", mScene.currentView());
	}

	[Fact]
	public void combiningAndSplittingItems()
	{
		hold("Wrap", "Clener");
		mScene.build();
		tapSlot(1);
		tapSlot(1);
		tapShown();
		// Wrap, selected and shown, turns into Wrap_set; Wrap leaves slot 1, Clener moves left,
		// and Wrap_set takes the first free slot.
		Assert.Equal("Clener,Wrap_set,-,-", bar());
		Assert.Equal("Wrap_set", shown());
		Assert.False(frame().activeSelf);

		// The wrap set shown, the cleaner selected.
		tapSlot(1);
		tapShown();
		Assert.Equal("Clener_wrap,-,-,-", bar());
		Assert.Equal("Clener_wrap", shown());
	}

	[Fact]
	public void cleanerTakesOnlyTheWrapSetAndAPanelOnlyAnotherPrimary()
	{
		hold("Clener", "Wrap_set", "Panel_Blue");
		mScene.build();
		tapSlot(1);
		tapSlot(1);
		tapShown();
		// Clener shown with itself selected: the bar does not change.
		Assert.Equal("Clener,Wrap_set,Panel_Blue,-", bar());
		Assert.Equal("Clener", shown());
		tapSlot(2);
		tapShown();
		Assert.Equal("Panel_Blue,Clener_wrap,-,-", bar());

		flickDown();
		tapSlot(1);
		tapSlot(1);
		tapSlot(2);
		tapShown();
		// Panel_Blue shown with Clener_wrap selected: no combination, the bar stays the same.
		Assert.Equal("Panel_Blue,Clener_wrap,-,-", bar());
		Assert.Equal("Panel_Blue", shown());
	}

	[Theory]
	[InlineData("Panel_Blue", "Panel_Red", "Panel_Purple", "Panel_Red,Panel_Blue")]
	[InlineData("Panel_Red", "Panel_Yellow", "Panel_Orange", "Panel_Red,Panel_Yellow")]
	[InlineData("Panel_Yellow", "Panel_Blue", "Panel_Green", "Panel_Blue,Panel_Yellow")]
	public void panelsMixWithAnotherPrimaryAndMixedOnesSplit(string iShown, string iSelected, string iMixed, string iSplit)
	{
		hold(iShown, iSelected);
		mScene.build();
		tapSlot(1);
		tapSlot(1);
		tapSlot(2);
		tapShown();
		// First row: Panel_Blue shown and Panel_Red selected both leave the bar, and Panel_Purple
		// goes into slot 1.
		Assert.Equal(iMixed + ",-,-,-", bar());
		Assert.Equal(iMixed, shown());
		tapShown();
		// Tapping the mixed panel again splits it into the two primaries, which fill slots 1 and
		// 2.
		Assert.Equal(iSplit + ",-,-", bar());
		Assert.Null(shown());
	}

	[Fact]
	public void usingItemsOnGimmicks()
	{
		hold("Key");
		door("Door", 1, 200);
		mScene.build();
		tapSlot(1);
		tap(find("Door"));
		Assert.True(heard(SEList.OPEN_DOOR));
		Assert.Null(find("Door"));
		Assert.True(finished(1));
		Assert.Equal("-,-,-,-", bar());
		Assert.False(frame().activeSelf);
	}

	[Fact]
	public void wrongItemPlaysTheUnusedSoundAndShowsTheComment()
	{
		hold("Wrap", "Key");
		door("Door", 1, 200);
		mScene.build();
		tapSlot(1);
		tap(find("Door"));
		Assert.True(heard(SEList.LOCKED_DOOR));
		Assert.Equal("Locked", text());
		Assert.Null(shown());
		Assert.NotNull(find("Door"));
		Assert.False(finished(1));
		Assert.Equal("Wrap,Key,-,-", bar());
		Assert.True(frame().activeSelf);
	}

	[Fact]
	public void usesCountOnTheItemUntilItLeavesTheBarAndTheSlotsAreKept()
	{
		mScene.items = () => {
			Item[] lItems = MainScene.defaultItems();
			// With a count of 2, the first door leaves the key in the bar and selected; the second
			// use removes it.
			lItems[KEY - 1].MaxUseCount = 2;
			return lItems;
		};
		hold("Key", "Wrap");
		Action lViews = () => { door("Door0", 1, -200); door("Door1", 2, 200); };
		lViews();
		mScene.build();
		tapSlot(1);
		tap(find("Door0"));
		Assert.Null(find("Door0"));
		Assert.Equal("Key,Wrap,-,-", bar());
		Assert.True(frame().activeSelf);
		tap(find("Door1"));
		Assert.Null(find("Door1"));
		Assert.Equal("Wrap,-,-,-", bar());
		Assert.False(frame().activeSelf);
		// After restart the key is still gone and Door1 stays finished, so both survive the save.
		restart(lViews);
		Assert.Equal("Wrap,-,-,-", bar());
		Assert.Null(find("Door1"));
	}

	[Fact]
	public void openCloseGimmicksUnlockWithTheirItemAndAMovedItemStaysUnused()
	{
		hold("Key", "Wrap");
		Gimmick_OpenClose_UseItem lSafe = openClose<Gimmick_OpenClose_UseItem>("Safe", 1, -200);
		lSafe.checkItemID = KEY;
		lSafe.useSE = SEList.OPEN_BOLT;
		lSafe.unUsedSE = SEList.LOCKED_DOOR;
		Gimmick_TappedOpenClose_UseItem lBox = openClose<Gimmick_TappedOpenClose_UseItem>("Box", 2, 200);
		lBox.checkItemID = WRAP;
		lBox.lockSE = SEList.NO_GET_KEY;
		lBox.useItemSE = SEList.CLOSET;
		mScene.build();
		tap(find("Safe"));
		Assert.True(heard(SEList.LOCKED_DOOR));
		Assert.False(isOpen("Safe"));
		tapSlot(1);
		tap(find("Safe"));
		Assert.True(heard(SEList.OPEN_BOLT));
		Assert.True(isOpen("Safe"));
		Assert.Equal("Wrap,-,-,-", bar());
		// A second tap leaves the unlocked safe open.
		tap(find("Safe"));
		Assert.True(isOpen("Safe"));

		// The wrap moved left when the key went, but it has not been used.
		tap(find("Box"));
		Assert.True(heard(SEList.NO_GET_KEY));
		Assert.False(isOpen("Box"));
		// Wrap is now in slot 1 after moving left, and it still opens the box because it has not
		// been used.
		tapSlot(1);
		tap(find("Box"));
		Assert.True(isOpen("Box"));
		Assert.Equal("-,-,-,-", bar());
		tap(find("Box"));
		Assert.False(isOpen("Box"));
		Assert.True(heard(SEList.CLOSET));
	}

	[Fact]
	public void sceneChangeAndCurtainActOnlyWithTheirItem()
	{
		hold("Wrap", "Key");
		GameObject lRoom = MainScene.child(MainScene.viewPrefab("Wall_1"), "Room", Vector3.zero);
		BrightnessManager lBrightness = lRoom.AddComponent<BrightnessManager>();
		lBrightness.curtainGimmickID = 1;
		// One child per BrightnessState value 0 to 3, named after that state, so find() shows
		// which state is active.
		lBrightness.brightnessObjects = Enumerable.Range(0, 4).Select(i => MainScene.child(lRoom, ((BrightnessState)i).ToString(), Vector3.zero)).ToArray();
		gimmick<Gimmick_BrightnessCurtain>("Curtain", 1, -200).useItemID = WRAP;
		Gimmick_ChangeScene_UseItem lExit = gimmick<Gimmick_ChangeScene_UseItem>("Exit", 2, 200);
		lExit.keyItemStringID = "Key";
		lExit.changeScene = Scene.ENDING;
		mScene.build();
		Assert.NotNull(find("LIGHT_OFF_CURTAIN_OFF"));
		tapSlot(1);
		tap(find("Exit"));
		EngineHost.Run(0.5f);
		// With Wrap selected, the exit loads no level.
		Assert.Empty(EngineHost.LoadedLevels);
		tap(find("Curtain"));
		Assert.Null(find("Curtain"));
		Assert.NotNull(find("LIGHT_OFF_CURTAIN_ON"));
		Assert.Null(find("LIGHT_OFF_CURTAIN_OFF"));
		Assert.Equal("Key,-,-,-", bar());
		tapSlot(1);
		// MainScene.tap is called directly, not the helper, so the engine does not run before the
		// bar check; RunUntil then waits up to 2 seconds for the level load.
		MainScene.tap(find("Exit"));
		Assert.Equal("Key,-,-,-", bar());
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count > 0, 2));
		Assert.Equal("ENDING", EngineHost.LoadedLevels[0]);
	}
}
