/*
 * Tests reacting gimmicks by placing controllers in the Wall_1 view prefab, building MAIN, then
 * driving it through EngineHost taps, presses and flicks. Each test first sets the gimmick data
 * with ids, adds controllers named "G" plus their ID, and only then calls build, because the view
 * is made from the prefab as filled at that point. State is read back three ways: gimmick data
 * from Gimmicks, objects found by name under the front viewer's current view, and sound names in
 * the audio log. comeBack and reloadMain make the view or the whole scene again, so asserts after
 * them check what the gimmicks restore.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Counters, rotation, long press and timers, gimmicks that react to other gimmicks, and light and curtain, each in
/// the first wall's view prefab and driven by taps through the touch input.
/// </summary>
public class ReactingGimmicksTest : GameTest
{
	/// <summary>
	/// Made in the constructor body, which runs after the base constructor has reset the engine, so
	/// the prefabs it fills belong to this test's engine.
	/// </summary>
	private readonly MainScene mScene;

	public ReactingGimmicksTest()
	{
		mScene = new MainScene();
	}

	private void ids(int iCount)
	{
		// A function, so every build gets new Gimmick objects; ids(4) gives the IDs 1 to 4, named
		// Gimmick_1 to Gimmick_4.
		mScene.gimmicks = () => { Gimmick[] lGimmicks = new Gimmick[iCount]; for (int i = 0; i < iCount; i++) lGimmicks[i] = MainScene.gimmick(i + 1); return lGimmicks; };
	}

	private static T add<T>(int iID, float iX, float iY) where T : GimmickController_Base
	{
		// The "G" prefix is what obj looks up, so every gimmick placed here must come through this
		// helper.
		return MainScene.addGimmick<T>("Wall_1", "G" + iID, iID, new Vector3(iX, iY, 0));
	}

	private static Gimmick gimmick(int iID)
	{
		return Gimmicks.GetInstance().GetGimmick(iID);
	}

	/// <summary>The gimmick object of that ID in the view now shown (also when hidden); null when gone.</summary>
	private GameObject obj(int iID)
	{
		Transform lObject = mScene.viewerManager.getFrontViewer().getCurrentView().transform.Find("G" + iID);
		// Unity's bool test on Object is false for a destroyed object too, so a gimmick that
		// destroyed itself reads as null here.
		return lObject ? lObject.gameObject : null;
	}

	private void tap(int iID, int iTimes = 1)
	{
		for (int i = 0; i < iTimes; i++) {
			// The object is looked up again on each tap, so the tap lands on the current view's
			// copy.
			MainScene.tap(obj(iID));
		}
	}

	/// <summary>A press held on the gimmick; the release reaches the touch handler two frames after the finger lifts.</summary>
	private void hold(int iID, float iSeconds)
	{
		EngineHost.TouchDown(MainScene.screen(obj(iID)));
		EngineHost.Run(iSeconds);
		EngineHost.TouchUp();
		// Waiting two frames lets the release reach the touch handler before the caller asserts.
		EngineHost.Run(2 * EngineHost.FrameTime);
	}

	/// <summary>A one-shot mover: the button whose tap finishes its own gimmick.</summary>
	private static Gimmick_Move button(int iID, float iX, float iY)
	{
		Gimmick_Move lButton = add<Gimmick_Move>(iID, iX, iY);
		lButton.loopFlg = false;
		// Start and move points are both the current spot, and loopFlg is false, so a tap finishes
		// the gimmick without moving it.
		lButton.startPoint = lButton.movePoint = lButton.transform.localPosition;
		return lButton;
	}

	private static Sprite[] sprites(int iCount)
	{
		Sprite[] lSprites = new Sprite[iCount];
		// Sprites are loaded as "Numbers/0" up to "Numbers/" plus iCount minus one, so a sprite
		// name equals the number it shows.
		for (int i = 0; i < iCount; i++) lSprites[i] = Resources.Load<Sprite>("Numbers/" + i);
		return lSprites;
	}

	/// <summary>Leaves MAIN the way the game does (saved), and loads it again.</summary>
	private void reloadMain(Action iMore = null)
	{
		SceneManager.GetInstance().changeScene(Scene.MAIN);
		// The changeScene call only counts as done once the engine has recorded a level load,
		// allowing up to five seconds.
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count > 0, 5));
		// Cleared so later checks on loaded levels start from empty; the audio log is left as it
		// is, so sound counts carry over the reload.
		EngineHost.LoadedLevels.Clear();
		// Runs before build, so objects outside MainScene, such as the brightness looks, can be
		// made again before the new scene wakes.
		if (iMore != null) iMore();
		mScene.build();
	}

	/// <summary>To the neighbour wall and back, so the first wall's view is made again.</summary>
	private static void comeBack()
	{
		MainScene.flick(-300, 0);
		// A second for each flick lets the view change end before the next input.
		EngineHost.Run(1);
		MainScene.flick(300, 0);
		EngineHost.Run(1);
	}

	private static int count(string iClip)
	{
		// An exact match on the SE's name, so "ROTATE" counts only that sound.
		return EngineHost.AudioLog.FindAll(s => s == iClip).Count;
	}

	/// <summary>
	/// Up/down buttons 2 and 3, counter 4 (right at 2) over the given sprites, and dial 5; gimmick 1 freezes both.
	/// </summary>
	private void counterAndDial(int iSprites, float iRotateValue, int iDialTaps, int iDialKeeper)
	{
		button(2, -200, 300);
		button(3, -200, 150);
		Gimmick_checkTapCount lCount = add<Gimmick_checkTapCount>(4, -200, 0);
		lCount.pareGimmickId = new[] { 1 };
		lCount.upGimmickId = 2;
		lCount.downGimmickId = 3;
		lCount.checkCountNum = 2;
		// The sprite count sets the counter's range: three sprites give the values 0 to 2.
		lCount.mSpriteNumber = sprites(iSprites);
		lCount.mSpriteRenderer = lCount.gameObject.AddComponent<SpriteRenderer>();
		Gimmick_Rotate_Input lDial = add<Gimmick_Rotate_Input>(5, 0, 300);
		lDial.rotateValue = iRotateValue;
		lDial.CheckTapCount = iDialTaps;
		lDial.pareGimmickId = new[] { 1 };
		lDial.CompGimmickNumber = iDialKeeper;
		lDial.changeViewSE = SEList.ROTATE;
	}

	[Fact]
	public void countersRotationLongPressTimers()
	{
		// 1 lock (unfinished), 2/3 up/down, 4 counter, 5 dial, 6 long press with steps 7 and 8, 9 timer.
		ids(9);
		counterAndDial(4, 90, 2, 1);
		Gimmick_Long lLong = add<Gimmick_Long>(6, 200, 300);
		lLong.checkTimer = 0.5f;
		lLong.checkCount = 3;
		lLong.checkGimmickId = new[] { 7, 8 };
		lLong.mGimick = new GimmickController_Base[2];
		for (int i = 0; i < 2; i++) {
			Gimmick_Model_CheckGimmickOn lStep = add<Gimmick_Model_CheckGimmickOn>(7 + i, 150 + 100 * i, 150);
			lStep.keyGimmickID = new[] { 7 + i };
			lLong.mGimick[i] = lStep;
		}
		Gimmick_WaitTimer lTimer = add<Gimmick_WaitTimer>(9, 200, 0);
		lTimer.checkGimmickID = new[] { 4, 5, 6 };
		lTimer.checkTimer = 1;
		lTimer.SE = SEList.OPEN_DOOR;
		mScene.build();

		// Up three times and down once: 0, 1, 2, 3, then back to 2, which is checkCountNum and
		// finishes gimmick 4.
		tap(2, 3);
		tap(3);
		Assert.True(gimmick(4).isFinish());
		Assert.Equal("2", obj(4).GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(gimmick(2).isFinish());

		tap(5, 2);
		Assert.True(gimmick(5).isFinish());
		// Two taps of 90 degrees give 180, matching the dial's CheckTapCount of 2, with one ROTATE
		// sound per tap.
		Assert.Equal(180f, obj(5).transform.localEulerAngles.z, 2);
		Assert.Equal(2, count("ROTATE"));

		Assert.False(obj(7).activeSelf);
		// Held 1.2 seconds against 0.5-second steps, long enough to finish the press and turn on
		// steps 7 and 8.
		hold(6, 1.2f);
		Assert.True(gimmick(6).isFinish() && obj(7).activeSelf && obj(8).activeSelf);

		// Gimmicks 4, 5 and 6 are finished now; the timer is still waiting after 0.6 seconds and
		// finished once a full second has passed.
		EngineHost.Run(0.6f);
		Assert.False(gimmick(9).isFinish());
		EngineHost.Run(0.4f);
		Assert.True(gimmick(9).isFinish());
		Assert.Contains("OPEN_DOOR", EngineHost.AudioLog);
	}

	[Fact]
	public void reactingGimmicks()
	{
		// 1 and 2 keys; 3 goes with 1, 4 shows with 1 and 2, 5 breaks with 1 and 2, 6 goes with the Key item, 7 gives it.
		ids(7);
		button(1, -200, 300);
		button(2, 0, 300);
		add<Gimmick_Model_CheckGimmick>(3, 200, 300).keyGimmickID = 1;
		add<Gimmick_Model_CheckGimmickOn>(4, -200, 150).keyGimmickID = new[] { 1, 2 };
		Gimmick_Destroy_CheckGimmick lBreak = add<Gimmick_Destroy_CheckGimmick>(5, 0, 150);
		lBreak.checkGimmickID = new[] { 1, 2 };
		// An extra object in the prefab, named G50 so obj(50) can check that it goes with gimmick
		// 5.
		lBreak.adDestroyObj = new[] { MainScene.child(MainScene.viewPrefab("Wall_1"), "G50", Vector3.zero) };
		lBreak.destroySe = SEList.BREAK_ICE;
		add<Gimmick_Model_CheckItem>(6, 200, 150).keyItemID = 11;
		add<Gimmick_GetItem>(7, -200, 0).getItemID = 11;
		mScene.build();
		Assert.False(obj(4).activeSelf);

		tap(1);
		// Gimmick 3 needs only key 1, while gimmicks 4 and 5 need both keys, so they react only
		// after the next tap.
		Assert.Null(obj(3));
		Assert.False(obj(4).activeSelf);
		Assert.NotNull(obj(5));
		tap(2);
		Assert.True(obj(4).activeSelf);
		Assert.Null(obj(5));
		Assert.Null(obj(50));
		Assert.True(gimmick(5).isFinish());
		Assert.Equal(1, count("BREAK_ICE"));
		tap(7);
		Assert.Null(obj(6));
		// Gimmick 7 gives item 11, Key in the default items; having it removes gimmick 6.
		Assert.Equal("Key", mScene.itemSlot.getItemSlot(1).getItem().getStringID());

		reloadMain();
		Assert.True(obj(4).activeSelf);
		Assert.True(obj(3) == null && obj(5) == null && obj(50) == null && obj(6) == null && obj(7) == null);
		// Still one BREAK_ICE after the reload: the broken state is restored without the sound
		// playing again.
		Assert.Equal(1, count("BREAK_ICE"));
	}

	/// <summary>The light and the curtain's gimmick choose one of four room looks, kept by a scene object.</summary>
	private GameObject[] brightness(int iCurtainID)
	{
		GameObject lRoot = new GameObject("Brightness");
		// Kept inactive while the manager is filled, so it wakes with its fields set.
		lRoot.SetActive(false);
		BrightnessManager lManager = lRoot.AddComponent<BrightnessManager>();
		lManager.curtainGimmickID = iCurtainID;
		lManager.brightnessObjects = new GameObject[4];
		// Looks are named after BrightnessState in enum order, so index i is state i.
		for (int i = 0; i < 4; i++) lManager.brightnessObjects[i] = MainScene.child(lRoot, ((BrightnessState)i).ToString(), Vector3.zero);
		lRoot.SetActive(true);
		return lManager.brightnessObjects;
	}

	private static void shown(GameObject[] iLooks, BrightnessState iState)
	{
		// Passes only when exactly the look of that state is active.
		for (int i = 0; i < 4; i++) Assert.Equal(i == (int)iState, iLooks[i].activeSelf);
	}

	/// <summary>1 light button, 2 curtain (used with Wrap), 3 gives Wrap, 4 gives Wrap_set; the room's looks.</summary>
	private GameObject[] lightRoom()
	{
		ids(4);
		Gimmick_LightButton lLight = add<Gimmick_LightButton>(1, -200, 300);
		lLight.openObject = MainScene.child(lLight.gameObject, "On", Vector3.zero);
		lLight.closeObject = MainScene.child(lLight.gameObject, "Off", Vector3.zero);
		lLight.openSE = SEList.TAP;
		Gimmick_BrightnessCurtain lCurtain = add<Gimmick_BrightnessCurtain>(2, 0, 300);
		// Item 1 is Wrap in the default items; item 2, given by gimmick 4, is Wrap_set.
		lCurtain.useItemID = 1;
		lCurtain.unUsedItemSE = SEList.NO_GET_KEY;
		add<Gimmick_GetItem>(3, 200, 300).getItemID = 1;
		add<Gimmick_GetItem>(4, 200, 150).getItemID = 2;
		GameObject[] lLooks = brightness(2);
		mScene.build();
		return lLooks;
	}

	/// <summary>Takes the item of that gimmick, closes its window and selects it in the bar.</summary>
	private void pickAndSelect(int iID, int iSlot)
	{
		tap(iID);
		// Getting an item opens its window; a downward flick and a second close it before the
		// slot's Icon child is tapped.
		MainScene.flick(0, -300);
		EngineHost.Run(1);
		MainScene.tap(mScene.itemSlot.getItemSlot(iSlot).transform.Find("Icon").gameObject);
	}

	[Fact]
	public void lightAndCurtain()
	{
		GameObject[] lLooks = lightRoom();
		shown(lLooks, BrightnessState.LIGHT_OFF_CURTAIN_OFF);

		tap(1);
		shown(lLooks, BrightnessState.LIGHT_ON_CURTAIN_OFF);
		Assert.Contains("TAP", EngineHost.AudioLog);
		pickAndSelect(3, 1);
		tap(2);
		Assert.True(gimmick(2).isFinish());
		Assert.Null(obj(2));
		Assert.Null(mScene.itemSlot.getItemSlot(1).getItem());
		shown(lLooks, BrightnessState.LIGHT_ON_CURTAIN_ON);

		comeBack();
		// The view made again shows the light still on, from the gimmick's own state.
		Assert.True(obj(1).transform.Find("On").gameObject.activeSelf);
		Assert.False(obj(1).transform.Find("Off").gameObject.activeSelf);
		tap(1);
		shown(lLooks, BrightnessState.LIGHT_OFF_CURTAIN_ON);
	}

	[Fact]
	public void curtainStaysWithoutItsItemAndIsKeptAcrossLoads()
	{
		GameObject[] lLooks = lightRoom();
		tap(2);
		pickAndSelect(4, 1);
		tap(2);
		// Two NO_GET_KEY sounds: one from the tap with nothing selected and one with Wrap_set,
		// neither of which works the curtain.
		Assert.Equal(2, count("NO_GET_KEY"));
		Assert.NotNull(obj(2));
		Assert.Equal("Wrap_set", mScene.itemSlot.getItemSlot(1).getItem().getStringID());
		shown(lLooks, BrightnessState.LIGHT_OFF_CURTAIN_OFF);

		pickAndSelect(3, 2);
		tap(2);
		tap(1);
		// The looks are made again inside iMore, so the rebuilt scene's manager has objects to
		// show its state on.
		reloadMain(() => lLooks = brightness(2));
		shown(lLooks, BrightnessState.LIGHT_OFF_CURTAIN_ON);
		Assert.Null(obj(2));
	}

	private string sprite(int iID)
	{
		return obj(iID).GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void counterAndDialWrapAndLockWithTheirGimmicks()
	{
		// 1 freezes both, 2/3 up/down, 4 counter (0..2, right at 2), 5 dial (120 degrees, right at 1), 6 keeps the dial.
		ids(6);
		button(1, 200, 0);
		button(6, 200, -150);
		counterAndDial(3, 120, 1, 6);
		mScene.build();

		// With three sprites, down from the start shows 2, which finishes the counter, and up from
		// 2 wraps to 0.
		tap(3);
		Assert.True(gimmick(4).isFinish() && sprite(4) == "2");
		tap(2);
		Assert.True(!gimmick(4).isFinish() && sprite(4) == "0");
		tap(5, 2);
		Assert.False(gimmick(5).isFinish());
		tap(5, 2);
		Assert.True(gimmick(5).isFinish());
		Assert.Equal(240f, obj(5).transform.localEulerAngles.z, 2);
		tap(3);
		tap(3);
		comeBack();
		Assert.False(gimmick(4).isFinish() || gimmick(5).isFinish());

		tap(2, 2);
		tap(5);
		tap(6);
		tap(5);
		Assert.True(gimmick(4).isFinish() && gimmick(5).isFinish());
		tap(1);
		tap(3);
		tap(5);
		Assert.True(gimmick(4).isFinish() && sprite(4) == "2");
		Assert.Equal(120f, obj(5).transform.localEulerAngles.z, 2);
		comeBack();
		Assert.True(gimmick(4).isFinish() && gimmick(5).isFinish());
	}

	[Fact]
	public void longPressLetGoEarlyAndTimerLeftBehind()
	{
		// 1 long press (0.5 s steps, 3 steps) lighting 2 and 3; 4 finishes a second after 1.
		ids(4);
		Gimmick_Long lLong = add<Gimmick_Long>(1, 0, 300);
		lLong.checkTimer = 0.5f;
		lLong.checkCount = 3;
		lLong.checkGimmickId = new[] { 2, 3 };
		lLong.mGimick = new GimmickController_Base[] { add<Gimmick_Model_CheckGimmickOn>(2, -200, 0), add<Gimmick_Model_CheckGimmickOn>(3, 200, 0) };
		((Gimmick_Model_CheckGimmickOn)lLong.mGimick[0]).keyGimmickID = new[] { 2 };
		((Gimmick_Model_CheckGimmickOn)lLong.mGimick[1]).keyGimmickID = new[] { 3 };
		Gimmick_WaitTimer lTimer = add<Gimmick_WaitTimer>(4, 200, 300);
		lTimer.checkGimmickID = new[] { 1 };
		lTimer.checkTimer = 1;
		lTimer.SE = SEList.OPEN_DOOR;
		mScene.build();

		hold(1, 0.7f);
		// Released after 0.7 seconds, one step short: nothing is finished and neither step is on.
		Assert.False(gimmick(1).isFinish() || gimmick(2).isFinish() || obj(3).activeSelf);
		EngineHost.TouchDown(MainScene.screen(obj(1)));
		EngineHost.Run(0.7f);
		Assert.True(obj(2).activeSelf && obj(3).activeSelf);
		// The finger moves off the gimmick before it is released; the asserts show this undoes the
		// steps already shown.
		EngineHost.TouchMove(new Vector2(320, 100));
		EngineHost.Run(1);
		EngineHost.TouchUp();
		EngineHost.Run(0.1f);
		Assert.False(gimmick(1).isFinish() || obj(2).activeSelf || obj(3).activeSelf);

		hold(1, 1.2f);
		Assert.True(gimmick(1).isFinish() && obj(2).activeSelf && obj(3).activeSelf);
		MainScene.flick(-300, 0);
		// Leaving the view before the timer's second has passed still leaves gimmick 4 finished,
		// but its SE is never played.
		Assert.True(gimmick(4).isFinish());
		Assert.DoesNotContain("OPEN_DOOR", EngineHost.AudioLog);
	}

	[Fact]
	public void moversAndHint()
	{
		// 1 moves at once and back, 2 glides there and back, 3 moves once for good, 4 shows its hint for a second.
		ids(4);
		Gimmick_Move[] lMovers = { add<Gimmick_Move>(1, -200, 300), add<Gimmick_Move>(2, 0, 300), button(3, 200, 300) };
		lMovers[1].quickMove = false;
		foreach (Gimmick_Move lMover in lMovers) {
			lMover.startPoint = lMover.transform.localPosition;
			// Each mover goes 200 units down from where it stands: y 300 to 100.
			lMover.movePoint = lMover.startPoint + new Vector3(0, -200, 0);
			lMover.MoveSe = SEList.CUSSION_UP;
			lMover.ResetSe = SEList.CUSSION_DOWN;
		}
		Gimmick_hint lHint = add<Gimmick_hint>(4, 0, -100);
		lHint.mSpriterenderer = lHint.gameObject.AddComponent<SpriteRenderer>();
		lHint.time = 1;
		lHint.changeViewSE = SEList.TAP;
		mScene.build();
		// The view stands off the world origin; the movers keep to local positions.
		obj(2).transform.parent.position = new Vector3(0, 50, 0);

		tap(1);
		Assert.Equal(100f, obj(1).transform.localPosition.y);
		tap(1);
		Assert.Equal(300f, obj(1).transform.localPosition.y);
		Assert.Equal(new[] { "CUSSION_UP", "CUSSION_DOWN" }, EngineHost.AudioLog.FindAll(s => s.StartsWith("CUSSION")));
		tap(2);
		EngineHost.Run(0.2f);
		// Partway through the glide after 0.2 seconds.
		Assert.InRange(obj(2).transform.localPosition.y, 150f, 280f);
		tap(2);
		EngineHost.Run(0.3f);
		// A tap during the glide doesn't stop it reaching 100.
		Assert.Equal(100f, obj(2).transform.localPosition.y, 1);
		tap(2);
		EngineHost.Run(0.6f);
		Assert.Equal(300f, obj(2).transform.localPosition.y, 1);
		tap(3);
		tap(3);
		Assert.Equal(100f, obj(3).transform.localPosition.y);

		tap(4);
		EngineHost.Run(1);
		Assert.Equal(1f, obj(4).GetComponent<SpriteRenderer>().color.a, 1);
		// Tapped again while the hint is still showing; the asserts show it fades anyway and plays
		// no TAP sound.
		tap(4);
		EngineHost.Run(1.9f);
		Assert.True(obj(4).GetComponent<SpriteRenderer>().color.a <= 0.1f);
		Assert.Equal(1, count("TAP"));
		tap(4);
		Assert.Equal(2, count("TAP"));

		reloadMain();
		// After the reload the one-shot mover stays down, while mover 1 is back at its start.
		Assert.Equal(100f, obj(3).transform.localPosition.y);
		Assert.Equal(300f, obj(1).transform.localPosition.y);
	}
}
