/*
 * Tests how the main scene moves between views through flicks, taps, view-changing gimmicks, sub
 * views and swipe guides. Each test calls build, then drives input with M.flick and M.tap while
 * the EngineHost clock advances. It then checks the current view name, the viewer manager's state,
 * the swipe-down guide and the touch handler. The local flick and tap helpers add half a second of
 * run time so transitions settle. The bare M calls are used where a test checks state in the
 * middle of a transition.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using M = MainScene;

/// <summary>
/// Moving between views by flicks, and the gimmicks that change views.
/// </summary>
public class ViewsTest : GameTest
{
	/// <summary>
	/// Replaced by a new scene mid-test to stand for a fresh run of the program, so the properties
	/// below read through it rather than caching.
	/// </summary>
	private M mScene;

	public ViewsTest()
	{
		mScene = new M();
	}

	private ViewerManager manager { get { return mScene.viewerManager; } }
	private GameObject guide { get { return manager.guide_SwipeDown; } }

	/// <summary>Builds MAIN with the nested detail going back to the detail and the detail to wall 1.</summary>
	private void build(int iStart = M.WALL_1)
	{
		// The views delegate is evaluated by build, and the list is indexed by ID minus one.
		// Setting PrevViewID on DETAIL and NESTED makes a flick down go Nested → Detail → Wall_1.
		mScene.startView = iStart;
		mScene.views = () => {
			View[] lViews = M.defaultViews();
			lViews[M.DETAIL - 1].PrevViewID = M.WALL_1;
			lViews[M.NESTED - 1].PrevViewID = M.DETAIL;
			return lViews;
		};
		mScene.build();
	}

	/// <summary>A flick, then time for the fade.</summary>
	private static void flick(float iX, float iY)
	{
		M.flick(iX, iY);
		// Half a second of engine time lets the fade finish, so the next assert sees the settled
		// view and the INPUT state.
		EngineHost.Run(0.5f);
	}

	private static void tap(GameObject iObject)
	{
		M.tap(iObject);
		EngineHost.Run(0.5f);
	}

	/// <summary>The named object of the view shown by the front viewer.</summary>
	private GameObject shown(string iName)
	{
		// Transform.Find returns null for a missing child, so an unknown name ends the test with
		// an exception rather than a failed assert.
		return manager.getFrontViewer().getCurrentView().transform.Find(iName).gameObject;
	}

	private static T changeView<T>(string iView, string iName, string iTarget, TransitionType iType, float iX) where T : Gimmick_ChangeView
	{
		// The third argument is 100 plus the x position, so the doors at x 150 get 250 and the
		// drawer at -150 gets -50. Each gimmick sits at y 200.
		T lGimmick = M.addGimmick<T>(iView, iName, 100 + (int)iX, new Vector3(iX, 200, 0));
		lGimmick.changeViewName = iTarget;
		lGimmick.transitionType = iType;
		return lGimmick;
	}

	private static string text()
	{
		// Line breaks are removed so wrapped window text compares equal to single-line strings
		// such as "Locked".
		return UnityEngine.Object.FindObjectOfType<TextWindow>().textBox.GetComponent<TextMesh>().text.Replace("\n", "");
	}

	[Fact]
	public void movingBetweenViews()
	{
		build();
		Assert.Equal("Wall_1", mScene.currentView());
		Assert.False(guide.activeSelf);
		// The plain call leaves no time, so the TRANSITION state and disabled touch can be
		// checked. The second flick is ignored, so only one step is taken, to Wall_4. Two right
		// flicks then go Wall_4 → Wall_1 → Wall_2.
		M.flick(-200, 0);
		Assert.True(manager.isState(ViewerManagerState.TRANSITION));
		Assert.False(TouchHandler.GetInstance().enabled);
		// A second flick during the fade is not taken.
		flick(-200, 0);
		Assert.Equal("Wall_4", mScene.currentView());
		Assert.True(manager.isState(ViewerManagerState.INPUT));
		Assert.True(TouchHandler.GetInstance().enabled);
		flick(200, 0);
		flick(200, 0);
		Assert.Equal("Wall_2", mScene.currentView());
	}

	[Fact]
	public void flickDownGoesBackThroughNestedViewsButNotFromWalls()
	{
		build(M.NESTED);
		Assert.Equal("Nested", mScene.currentView());
		Assert.True(guide.activeSelf);
		flick(0, -200);
		Assert.Equal("Detail", mScene.currentView());
		Assert.True(guide.activeSelf);
		// A detail has no neighbours: sideways flicks keep it.
		flick(-200, 0);
		Assert.Equal("Detail", mScene.currentView());
		flick(0, -200);
		Assert.False(guide.activeSelf);
		// From a wall a flick down starts nothing: the manager is still in INPUT with no time run.
		M.flick(0, -200);
		Assert.True(manager.isState(ViewerManagerState.INPUT));
		// Too short, or held longer than 0.8 s, is no flick.
		flick(-100, 0);
		EngineHost.TouchDown(new Vector2(320, 568));
		EngineHost.Run(0.9f);
		EngineHost.TouchMove(new Vector2(100, 568));
		EngineHost.Frame();
		EngineHost.TouchUp();
		EngineHost.Run(0.5f);
		Assert.Equal("Wall_1", mScene.currentView());
	}

	[Fact]
	public void viewChangingGimmicks()
	{
		Gimmick_ChangeView lDoor = changeView<Gimmick_ChangeView>("Wall_1", "Door", "View_Detail", TransitionType.RIGHT, 150);
		lDoor.changeViewSE = SEList.OPEN_DOOR;
		GameObject lCover = M.child(M.viewPrefab("Wall_1"), "Cover", Vector3.zero);
		lCover.SetActive(false);
		lDoor.ColiderObj = lCover;
		M.viewPrefab("Wall_1").AddComponent<SpriteRenderer>();
		changeView<Gimmick_ChangeView>("Detail", "Drawer", "Nested", TransitionType.FADE_IN, -150);
		build();
		GameObject lWall = manager.getFrontViewer().getCurrentView().gameObject;

		// No time is run, so the door sound and the shown cover are checked at the moment of the
		// tap.
		M.tap(shown("Door"));
		Assert.Contains("OPEN_DOOR", EngineHost.AudioLog);
		Assert.True(shown("Cover").activeSelf);
		// After 0.8 s the RIGHT transition has moved the old wall to x -240 and stretched it to y
		// scale 2, yet the current view is still Wall_1.
		EngineHost.Run(0.8f);
		Assert.Equal(-240f, lWall.transform.localPosition.x, 0.01f);
		Assert.Equal(2f, lWall.transform.localScale.y, 0.01f);
		Assert.Equal("Wall_1", mScene.currentView());
		Assert.True(EngineHost.RunUntil(() => mScene.currentView() == "Detail", 1));
		Assert.Equal(0, lWall.GetComponent<SpriteRenderer>().color.a);
		EngineHost.Run(0.5f);

		tap(shown("Drawer"));
		Assert.Equal("Nested", mScene.currentView());
		flick(0, -200);
		flick(0, -200);
		Assert.Equal("Wall_1", mScene.currentView());
		// After coming back, the door's parent is at the origin and the cover is hidden again.
		Assert.Equal(Vector3.zero, shown("Door").transform.parent.localPosition);
		Assert.False(shown("Cover").activeSelf);
	}

	[Fact]
	public void checkItemGimmickChangesOnlyWithTheKeyItemUntilUsed()
	{
		Gimmick_ChangeView_CheckItem lGate = changeView<Gimmick_ChangeView_CheckItem>("Wall_1", "Gate", "Detail", TransitionType.FADE_IN, 150);
		lGate.keyItemID = 11;
		lGate.tappedComment = "Locked";
		lGate.itemUseComment = "Opened";
		build();
		// Item 11 matches keyItemID, but the first tap is made without selecting it, so only the
		// locked comment shows.
		mScene.itemSlot.addItem(11);
		GameObject lIcon = mScene.itemSlot.getItemSlot(1).transform.Find("Icon").gameObject;

		tap(shown("Gate"));
		Assert.Equal("Locked", text());
		Assert.Equal("Wall_1", mScene.currentView());
		flick(0, -200);
		Assert.False(UIWindowManager.GetInstance().isOpen());

		// Tapping the icon first lets the gate open. Slot 1 is then empty, since the item is
		// taken.
		tap(lIcon);
		tap(shown("Gate"));
		Assert.Equal("Opened", text());
		Assert.Equal("Detail", mScene.currentView());
		Assert.Null(mScene.itemSlot.getItemSlot(1).getItem());
		flick(0, -200);
		flick(0, -200);
		Assert.Equal("Wall_1", mScene.currentView());
		// Once used, the gate changes view directly and opens no comment window.
		tap(shown("Gate"));
		Assert.Equal("Detail", mScene.currentView());
		Assert.False(UIWindowManager.GetInstance().isOpen());
	}

	[Fact]
	public void subViewOpensAndClosesByFlickOrCloseButton()
	{
		M.addGimmick<Gimmick_OpenSubView>("Wall_1", "Box", 1, new Vector3(-150, 200, 0)).addViewStringID = "Sub";
		build();
		M.tappable<BR_Button>(M.child(M.viewPrefab("Sub"), "close", new Vector3(200, 400, 0))).handler = manager.subViewer.gameObject;
		// The first pass closes the sub view with a flick down, the second with the close button,
		// whose handler is the sub viewer.
		for (int i = 0; i < 2; i++) {
			tap(shown("Box"));
			Assert.Equal("Sub", mScene.currentView());
			Assert.True(manager.subViewer.blind.activeSelf);
			Assert.True(guide.activeSelf);
			if (i == 0) {
				flick(0, -200);
			} else {
				tap(shown("close"));
			}
			Assert.Equal("Wall_1", mScene.currentView());
			Assert.False(manager.subViewer.blind.activeSelf);
			Assert.False(guide.activeSelf);
		}
	}

	[Fact]
	public void mainViewerStartsOnTheSavedViewAndViewsKeepWhereTheyWereEntered()
	{
		changeView<Gimmick_ChangeView>("Wall_2", "Door", "Detail", TransitionType.LEFT, 150);
		build();
		flick(200, 0);
		M.tap(shown("Door"));
		Assert.True(EngineHost.RunUntil(() => mScene.currentView() == "Detail", 2));
		EngineHost.Run(0.5f);
		// Leaving for the title happens before the engine reset, and the same data path is kept,
		// so the new scene reads what was saved.
		SceneManager.GetInstance().changeScene(Scene.TITLE);

		// A new run of the program.
		EngineHost.Reset();
		EngineHost.PersistentDataPath = mDataPath;
		mScene = new M();
		build();
		Assert.Equal("Detail", mScene.currentView());
		// Going back leads to Wall_2, where Detail was entered, not to the Wall_1 set as its
		// PrevViewID.
		flick(0, -200);
		Assert.Equal("Wall_2", mScene.currentView());
	}

	[Fact]
	public void guideSwipesGoesAfterItsAnimationsOrAtOnceInAViewThatGoesBack()
	{
		changeView<Gimmick_ChangeView>("Wall_1", "Door", "Detail", TransitionType.FADE_IN, 150);
		build();
		Guide_Swipes[] lGuides = new Guide_Swipes[2];
		// Each root stays inactive while its parts are added and only the first is switched on.
		// The second guide's blind sits 150 lower.
		for (int i = 0; i < 2; i++) {
			GameObject lRoot = new GameObject("Guide_Swipes");
			lRoot.SetActive(false);
			lGuides[i] = lRoot.AddComponent<Guide_Swipes>();
			lGuides[i].guideSwipe_left = swipe(lRoot, -200, 0.5f);
			lGuides[i].guideSwipe_right = swipe(lRoot, 200, 0.5f);
			M.tappable<TapBehaviour>(M.child(lRoot, "Blind", new Vector3(0, -150 * i, -200)));
			lRoot.SetActive(i == 0);
		}
		M.tap(lGuides[0].transform.Find("Blind").gameObject);
		Assert.True(lGuides[0]);
		Assert.True(lGuides[0].guideSwipe_left.isPlaying && lGuides[0].guideSwipe_right.isPlaying);
		EngineHost.Run(0.6f);
		// Unity objects compare false once destroyed: the guide goes after its 0.5 s clips end.
		Assert.False(lGuides[0]);

		lGuides[1].gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.True(lGuides[1]);
		tap(shown("Door"));
		Assert.Equal("Detail", mScene.currentView());
		// Changing to a view that goes back removes the active guide at once.
		Assert.False(lGuides[1]);
	}

	private static Animation swipe(GameObject iRoot, float iX, float iLength)
	{
		Animation lAnimation = M.child(iRoot, "Guide_Swipe", new Vector3(iX, 0, 0)).AddComponent<Animation>();
		// An empty clip whose length alone sets how long the guide's animation runs.
		AnimationClip lClip = new AnimationClip();
		lClip.name = "Guide_Swipe";
		lClip.length = iLength;
		lAnimation.AddClip(lClip, lClip.name);
		return lAnimation;
	}

	[Fact]
	public void guideSwipeDownClosesAWindowElseGoesBackAndBackTapPlaysTap()
	{
		build(M.NESTED);
		M.tappable<BR_Button>(M.child(manager.gameObject, "BackTap", new Vector3(0, 300, 0))).handler = manager.gameObject;
		mScene.itemSlot.addItem(1);
		GameObject lIcon = mScene.itemSlot.getItemSlot(1).transform.Find("Icon").gameObject;
		// Console output is captured so the "SE_cancel" lines can be counted. A split into 2 parts
		// means one occurrence, and 3 means two.
		TextWriter lConsole = Console.Out;
		StringWriter lLog = new StringWriter();
		Console.SetOut(lLog);
		try {
			tap(lIcon);
			tap(lIcon);
			Assert.True(UIWindowManager.GetInstance().isOpen());
			tap(guide);
			Assert.False(UIWindowManager.GetInstance().isOpen());
			Assert.Equal("Nested", mScene.currentView());
			Assert.True(guide.activeSelf);
			tap(guide);
			Assert.Equal("Detail", mScene.currentView());
			Assert.Equal(2, lLog.ToString().Split("SE_cancel").Length);
			EngineHost.Run(0.5f);
			tap(guide);
			Assert.Equal("Wall_1", mScene.currentView());
			Assert.False(guide.activeSelf);
			Assert.Equal(3, lLog.ToString().Split("SE_cancel").Length);
		} finally {
			// Restored in finally so a failed assert does not leave the console redirected.
			Console.SetOut(lConsole);
		}
		EngineHost.AudioLog.Clear();
		tap(manager.transform.Find("BackTap").gameObject);
		// The back-tap button plays exactly one TAP sound and nothing else.
		Assert.Equal(new[] { "TAP" }, EngineHost.AudioLog);
	}
}
