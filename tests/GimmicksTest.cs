using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Open/close gimmicks, code locks, the panel puzzle and the TV, from taps.
/// </summary>
public class GimmicksTest : GameTest
{
	readonly MainScene mScene;

	/// <summary>After the base has reset the engine, so the prefabs are filled for this test.</summary>
	public GimmicksTest()
	{
		mScene = new MainScene();
		mScene.gimmicks = () => Enumerable.Range(1, 80).Select(MainScene.gimmick).ToArray();
	}

	static T add<T>(string iName, int iID, float iX, float iY, string iView = "Wall_1") where T : GimmickController_Base
	{
		return MainScene.addGimmick<T>(iView, iName, iID, new Vector3(iX, iY, 0));
	}

	/// <summary>A gimmick with "open" and "closed" objects under it (both classes name them openObject, closeObject).</summary>
	static T door<T>(string iName, int iID, float iX, float iY) where T : GimmickController_Base
	{
		T lGimmick = add<T>(iName, iID, iX, iY);
		typeof(T).GetField("openObject").SetValue(lGimmick, MainScene.child(lGimmick.gameObject, iName + "Open", Vector3.zero));
		typeof(T).GetField("closeObject").SetValue(lGimmick, MainScene.child(lGimmick.gameObject, iName + "Closed", Vector3.zero));
		return lGimmick;
	}

	/// <summary>A one-shot Gimmick_Move that stays where it is: a button whose tap finishes its gimmick.</summary>
	static void button(string iName, int iID, float iX, float iY)
	{
		Gimmick_Move lButton = add<Gimmick_Move>(iName, iID, iX, iY);
		lButton.loopFlg = false;
		lButton.startPoint = lButton.movePoint = new Vector3(iX, iY, 0);
	}

	/// <summary>An object shown only while the gimmick is finished.</summary>
	static void marker(string iName, int iID, float iX, float iY)
	{
		add<Gimmick_Model_CheckGimmickOn>(iName, iID, iX, iY).keyGimmickID = new[] { iID };
	}

	/// <summary>Items held from a saved game, slot by slot.</summary>
	static void hold(params string[] iItems)
	{
		for (int i = 0; i < iItems.Length; i++) {
			SharedWisePreference.GetInstance().set(string.Format("MENU_ITEMSLOT_{0:000}", i + 1), "Item", iItems[i]);
		}
	}

	static Switch switchUnder(GameObject iParent, string iName, float iX, float iY)
	{
		Switch lSwitch = MainScene.child(iParent, iName, new Vector3(iX, iY, 0)).AddComponent<Switch>();
		lSwitch.switch_On = MainScene.child(lSwitch.gameObject, iName + "On", Vector3.zero);
		return lSwitch;
	}

	static void tap(string iName) => MainScene.tap(GameObject.Find(iName));
	static void tapAt(float iX, float iY) => EngineHost.Tap(new Vector2(iX + 320, iY + 568));
	static void select(int iSlot) => tapAt(-250 + (iSlot - 1) * 101, -500);
	static bool shown(string iName) => GameObject.Find(iName) != null;
	static bool done(int iID) => Gimmicks.GetInstance().GetGimmick(iID).isFinish();
	static int played(SEList iSE) => EngineHost.AudioLog.Count(s => s == iSE.ToString());
	static string slotItem(int iSlot) => Menu_ItemSlot.getInstamce().getItemSlot(iSlot).getItem()?.getStringID();

	/// <summary>The one model a locator holds once the old one is gone.</summary>
	static string model(string iLocator)
	{
		Transform lLocator = GameObject.Find(iLocator).transform;
		return lLocator.childCount == 1 ? lLocator.GetChild(0).name : lLocator.childCount + " models";
	}

	/// <summary>Builds the scene with a gimmick on wall 1 that opens the sub view "Sub", and opens it.</summary>
	void openSub()
	{
		add<Gimmick_OpenSubView>("Opener", 80, 0, -250).addViewStringID = "Sub";
		mScene.build();
		reopenSub();
	}

	void reopenSub()
	{
		tap("Opener");
		EngineHost.Run(0.1f);
		Assert.Equal("Sub", mScene.currentView());
	}

	[Fact]
	public void openCloseGimmicks()
	{
		Gimmick_TappedOpenClose lDoor = door<Gimmick_TappedOpenClose>("Door", 1, -200, 300);
		lDoor.openSE = SEList.OPEN_DOOR;
		lDoor.closeSE = SEList.DOOR;
		door<Gimmick_Drawer>("Drawer", 2, 0, 300);
		add<Gimmick_WoodedBox>("Box", 3, 200, 300);
		door<Gimmick_LightButton>("Light", 4, -200, 100);
		BrightnessManager lBrightness = new GameObject("BrightnessManager").AddComponent<BrightnessManager>();
		lBrightness.brightnessObjects = new[] { "Dark", "DarkCurtain", "Bright", "BrightCurtain" }.Select(n => new GameObject(n)).ToArray();
		lBrightness.curtainGimmickID = 5;
		mScene.build();
		Assert.True(shown("DoorClosed") && shown("DrawerClosed") && shown("Box/WoodBox_Close(Clone)") && shown("Dark"));
		Assert.False(shown("DoorOpen") || shown("DrawerOpen") || shown("LightOpen") || shown("Bright"));

		tap("Door");
		tap("Drawer");
		tap("Box");
		tap("Light");
		Assert.True(shown("DoorOpen") && shown("DrawerOpen") && shown("LightOpen") && shown("Bright"));
		Assert.False(shown("DoorClosed") || shown("DrawerClosed") || shown("Box/WoodBox_Close(Clone)") || shown("Dark"));
		Assert.Equal(new Vector3(-33, -35, 0), GameObject.Find("WoodBox_Open(Clone)").transform.localPosition);
		Assert.Equal(1, played(SEList.OPEN_DOOR));

		tap("Door");
		tap("Drawer");
		tap("Box");
		tap("Light");
		Assert.True(shown("DoorClosed") && shown("DrawerClosed") && shown("Box/WoodBox_Close(Clone)") && shown("Dark"));
		Assert.False(shown("DoorOpen") || shown("DrawerOpen") || shown("WoodBox_Open(Clone)") || shown("Bright"));
		Assert.Equal(1, played(SEList.DOOR));
	}

	/// <summary>
	/// Locked doors: the lock SE until the lever (key gimmick) is pulled; the checking one opens with it, also when
	/// its view is entered again; the chest opens once its key has been used elsewhere.
	/// </summary>
	[Fact]
	public void lockedDoorsFollowTheirKeyGimmickOrItem()
	{
		Gimmick_TappedOpenClose_CheckGimmick lDoor = door<Gimmick_TappedOpenClose_CheckGimmick>("Door", 11, -200, 300);
		lDoor.checkGimmickID = 10;
		lDoor.lockSE = SEList.LOCKED_DOOR;
		lDoor.openSE = SEList.OPEN_DOOR;
		lDoor.closeSE = SEList.DOOR;
		Gimmick_OpenClose_CheckGimmick lGate = door<Gimmick_OpenClose_CheckGimmick>("Gate", 12, 0, 300);
		lGate.checkGimmickID = 10;
		lGate.lockSE = SEList.LOCKED_DOOR;
		door<Gimmick_OpenClose_CheckItem>("Chest", 13, 0, 100).checkItemID = 11;
		button("Lever", 10, 200, 300);
		add<Gimmick_UseItem>("Lock", 14, 200, 100).useItemID = 11;
		hold("Key");
		mScene.build();

		tap("Door");
		tap("Gate");
		Assert.Equal(2, played(SEList.LOCKED_DOOR));
		Assert.True(shown("DoorClosed") && shown("GateClosed") && shown("ChestClosed"));

		tap("Lever");
		Assert.True(shown("DoorOpen") && shown("GateOpen"));
		tap("Door");
		tap("Gate");
		Assert.True(shown("DoorClosed") && shown("GateOpen"));
		Assert.Equal(2, played(SEList.LOCKED_DOOR));
		Assert.Equal(1, played(SEList.DOOR));

		select(1);
		tap("Lock");
		Assert.Null(slotItem(1));
		Assert.True(shown("ChestClosed"));
		MainScene.flick(-200, 0);
		EngineHost.Run(0.5f);
		MainScene.flick(200, 0);
		EngineHost.Run(0.5f);
		Assert.Equal("Wall_1", mScene.currentView());
		Assert.True(shown("GateOpen") && shown("ChestOpen") && shown("DoorClosed"));
		tap("Door");
		Assert.True(shown("DoorOpen"));
		Assert.Equal(2, played(SEList.LOCKED_DOOR));
		Assert.Equal(1, played(SEList.OPEN_DOOR));
	}

	/// <summary>
	/// The pressed buttons light the indicators; after checkTime the error or clear marker shows, and after another
	/// the input resets. Presses while a result is pending are dropped. Only the right order finishes the lock.
	/// </summary>
	[Fact]
	public void codeLocks()
	{
		Gimmick_Check_Password lPanel = add<Gimmick_Check_Password>("Panel", 20, 250, -250);
		lPanel.checkGimmickID = new[] { 21, 22, 23 };
		lPanel.CheckKey = new[] { 22, 21, 23 };
		lPanel.inputKey = new int[3];
		lPanel.viewGimmicksId = new[] { 31, 32, 33 };
		lPanel.erroKey = 34;
		lPanel.clearKey = 35;
		lPanel.checkTime = 0.5f;
		lPanel.errorSe = SEList.PASS_ERROR;
		lPanel.clearSe = SEList.PASS_CLEAR;
		for (int i = 0; i < 3; i++) {
			button("Button" + (21 + i), 21 + i, -200 + 200 * i, 300);
			marker("Lamp" + (31 + i), 31 + i, -200 + 200 * i, 150);
		}
		marker("Error", 34, -100, 0);
		marker("Clear", 35, 100, 0);
		mScene.build();

		tap("Button21");
		Assert.True(shown("Lamp31") && !shown("Lamp32"));
		tap("Button22");
		tap("Button23");
		Assert.True(shown("Lamp32") && shown("Lamp33") && !shown("Error"));
		EngineHost.Run(0.5f);
		Assert.True(shown("Error") && !shown("Lamp31") && !shown("Lamp33"));
		Assert.Equal(1, played(SEList.PASS_ERROR));
		tap("Button22");
		Assert.False(shown("Lamp31"));
		EngineHost.Run(0.5f);
		Assert.False(shown("Error") || done(20) || done(22));

		tap("Button22");
		tap("Button21");
		tap("Button23");
		EngineHost.Run(0.5f);
		Assert.True(shown("Clear") && !shown("Lamp31"));
		Assert.Equal(1, played(SEList.PASS_CLEAR));
		Assert.False(done(20));
		EngineHost.Run(0.5f);
		Assert.True(done(20) && !shown("Clear"));
	}

	/// <summary>
	/// Each digit goes up a tap (9 wraps to 0); the right digits open the lock at once: the remote leaves the bar,
	/// the door SE plays and the sub view closes.
	/// </summary>
	[Fact]
	public void numberPadlockOpensOnTheRightDigits()
	{
		Gimmick_PadLockWithNumbers lLock = add<Gimmick_PadLockWithNumbers>("Padlock", 41, 0, 300, "Sub");
		lLock.correctNumbers = new[] { 2, 0, 1 };
		lLock.inputedNumbers = new InputNumber[3];
		for (int i = 0; i < 3; i++) {
			PasswordInputNumber lDigit = MainScene.child(lLock.gameObject, "Digit" + i, new Vector3(-150 + 150 * i, 0, 0)).AddComponent<PasswordInputNumber>();
			lDigit.numberLocator = MainScene.child(lDigit.gameObject, "Number" + i, Vector3.zero).transform;
			lDigit.tapButtonSE = SEList.NUMBER_INPUT;
			MainScene.tappable<TapBehaviour>(MainScene.child(lDigit.gameObject, "Button", new Vector3(0, -120, 0)));
			lLock.inputedNumbers[i] = lDigit;
		}
		hold("Key", "TVController");
		openSub();
		Assert.Equal("0(Clone)", model("Number0"));

		tapAt(-150, 180);
		tapAt(-150, 180);
		for (int i = 1; i <= 10; i++) {
			tapAt(0, 180);
			Assert.Equal(i % 10 + "(Clone)", model("Number1"));
		}
		Assert.Equal("2(Clone)", model("Number0"));
		Assert.False(done(41));
		Assert.Equal("TVController", slotItem(2));
		Assert.Equal(12, played(SEList.NUMBER_INPUT));

		tapAt(150, 180);
		EngineHost.Frame();
		Assert.True(done(41));
		Assert.Equal(1, played(SEList.OPEN_DOOR));
		Assert.Equal("Key", slotItem(1));
		Assert.Null(slotItem(2));
		Assert.Equal("Wall_1", mScene.currentView());
	}

	/// <summary>
	/// Each tap flips a switch; the lock finishes only when the right digits and no others are on, and then takes
	/// the photo frame out of the bar.
	/// </summary>
	[Fact]
	public void switchPadlockNeedsExactlyTheRightDigits()
	{
		Gimmick_PadlockWithPassword lLock = add<Gimmick_PadlockWithPassword>("Padlock", 50, 0, 0);
		lLock.correctNumbers = new[] { 1, 4, 7 };
		GameObject lNumbers = MainScene.child(lLock.gameObject, "Numbers", Vector3.zero);
		for (int n = 0; n < 10; n++) {
			MainScene.tappable<TapBehaviour>(switchUnder(lNumbers, "Number_00" + n, -240 + n % 5 * 120, 300 - n / 5 * 120).gameObject);
		}
		hold("Key", "PhotoFrame");
		mScene.build();

		foreach (int n in new[] { 1, 4, 5, 7 }) {
			tap("Number_00" + n);
		}
		Assert.True(shown("Number_005On") && shown("Number_007On") && !shown("Number_000On"));
		Assert.False(done(50));
		Assert.Equal("PhotoFrame", slotItem(2));
		tap("Number_005");
		Assert.False(shown("Number_005On"));
		Assert.True(done(50));
		Assert.Equal("Key", slotItem(1));
		Assert.Null(slotItem(2));
	}

	static PanelSwitch panel(string iName, PanelColor iColor, float iX, Gimmick_Entrance iEntrance)
	{
		PanelSwitch lPanel = MainScene.child(iEntrance.gameObject, iName, new Vector3(iX, 0, 0)).AddComponent<PanelSwitch>();
		lPanel.correctColor = iColor;
		lPanel.gimmiickEntrance = iEntrance;
		MainScene.tappable<BRMenuButton>(MainScene.child(lPanel.gameObject, "TapPanelRange", new Vector3(0, 300, 0)));
		MainScene.tappable<BRMenuButton>(MainScene.child(lPanel.gameObject, "Button", new Vector3(0, 150, 0)));
		lPanel.panelLocator = MainScene.child(lPanel.gameObject, iName + "Slot", new Vector3(0, 300, 0)).transform;
		lPanel.lampSwitch = switchUnder(lPanel.gameObject, iName + "Lamp", 0, 0);
		lPanel.lampSwitch.startOFF = false; // the panel switch sets the saved lamp before the lamp wakes up
		return lPanel;
	}

	/// <summary>The entrance at (0, -150) of the sub view, its panel switches at x -150 and 150.</summary>
	static void entrance(PanelColor iColorA, PanelColor iColorB)
	{
		Gimmick_Entrance lEntrance = add<Gimmick_Entrance>("Entrance", 60, 0, -150, "Sub");
		lEntrance.panelSwitchs = new[] { panel("PanelA", iColorA, -150, lEntrance), panel("PanelB", iColorB, 150, lEntrance) };
	}

	static void putIn(float iX) => tapAt(iX, 150);
	static void press(float iX) => tapAt(iX, 0);

	[Fact]
	public void panelPuzzle()
	{
		entrance(PanelColor.PURPLE, PanelColor.YELLOW);
		hold("Panel_Red", "Panel_Blue", "Panel_Yellow");
		openSub();
		select(1);
		putIn(-150);
		Assert.Equal("Panel_Red(Clone)", model("PanelASlot"));
		Assert.Equal("Panel_Blue", slotItem(1));
		press(-150);
		Assert.False(shown("PanelALampOn"));

		select(1);
		putIn(-150);
		Assert.Equal("Panel_Purple(Clone)", model("PanelASlot"));
		Assert.Equal("Panel_Yellow", slotItem(1));
		Assert.Null(slotItem(2));
		press(-150);
		Assert.True(shown("PanelALampOn"));
		Assert.False(done(60));

		select(1);
		putIn(150);
		press(150);
		EngineHost.Frame();
		Assert.True(done(60));
		Assert.Equal("Wall_1", mScene.currentView());
		Assert.Equal(1, played(SEList.OPEN_DRAWER));
		Assert.Equal(3, played(SEList.NUMBER_INPUT));
	}

	/// <summary>
	/// A panel that cannot mix with the selected item, and a mixed one, go back to the bar; a lit lamp and the panel
	/// in its slot are kept when the sub view is left and entered again.
	/// </summary>
	[Fact]
	public void panelsGoBackWhenUnmixableOrMixedAndAreKept()
	{
		entrance(PanelColor.PURPLE, PanelColor.BLUE);
		hold("Panel_Red", "Key", "Panel_Yellow", "Panel_Blue");
		openSub();
		select(1);
		putIn(-150);
		select(1);
		putIn(-150);
		Assert.Equal(0, GameObject.Find("PanelASlot").transform.childCount);
		Assert.Equal(new[] { "Key", "Panel_Yellow", "Panel_Blue", "Panel_Red" }, Enumerable.Range(1, 4).Select(slotItem));
		closeWindow();

		select(4);
		putIn(-150);
		select(2);
		putIn(-150);
		Assert.Equal("Panel_Orange(Clone)", model("PanelASlot"));
		putIn(-150);
		Assert.Equal("Panel_Orange", slotItem(3));
		closeWindow();

		select(2);
		putIn(150);
		press(150);
		MainScene.flick(0, -200);
		EngineHost.Run(0.1f);
		Assert.Equal("Wall_1", mScene.currentView());
		reopenSub();
		Assert.Equal("Panel_Blue(Clone)", model("PanelBSlot"));
		Assert.True(shown("PanelBLampOn"));
		Assert.Equal(new[] { "Key", "Panel_Orange", null }, Enumerable.Range(1, 3).Select(slotItem));
	}

	void closeWindow()
	{
		Assert.True(UIWindowManager.GetInstance().isOpen());
		MainScene.flick(0, -200);
		EngineHost.Run(0.5f);
		Assert.False(UIWindowManager.GetInstance().isOpen());
	}

	/// <summary>
	/// Only with the remote selected: the first tap turns the TV on at channel 1, then each tap goes up a channel
	/// and 12 wraps to 1; channels 1, 6 and 7 have their own screen, the others the sandstorm.
	/// </summary>
	[Fact]
	public void tvChannelPuzzle()
	{
		Gimmick_TVController lTV = add<Gimmick_TVController>("TV", 70, 0, 200);
		lTV.tv_switch = switchUnder(lTV.gameObject, "Power", 0, 0);
		lTV.screenLocator = MainScene.child(lTV.gameObject, "Screen", Vector3.zero).transform;
		lTV.channelLocator = MainScene.child(lTV.gameObject, "Channel", Vector3.zero).transform;
		lTV.inputedSE = SEList.BUTTON_SELECT;
		hold("Key", "TVController");
		mScene.build();
		tap("TV");
		select(1);
		tap("TV");
		Assert.False(shown("PowerOn"));
		Assert.Equal(0, GameObject.Find("Screen").transform.childCount);
		Assert.Equal(0, played(SEList.BUTTON_SELECT));

		select(2);
		tap("TV");
		Assert.True(shown("PowerOn"));
		for (int i = 1; i <= 13; i++) {
			int lChannel = i > 12 ? 1 : i;
			string lScreen = lChannel == 1 || lChannel == 6 || lChannel == 7 ? lChannel.ToString() : "SandStorm";
			Assert.Equal("TVScreen_" + lScreen + "(Clone)", model("Screen"));
			Assert.Equal(lChannel + "(Clone)", model("Channel"));
			tap("TV");
		}
		Assert.Equal(14, played(SEList.BUTTON_SELECT));
		Assert.Equal("TVController", slotItem(2));
	}
}
