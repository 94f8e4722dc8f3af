/*
 * Covers game over, escape to the ending with its review prompt, and the home button and system
 * menu. The constructor hooks EngineHost.OnLoadLevel so that loading MAIN, GAMEOVER or ENDING
 * builds that scene, storing Scene_GameOver in mGameOver. It also prepares the OpenDoor clip and
 * the Menu_Ending prefab with its buttons. Tests tap, flick and step time, then check
 * EngineHost.LoadedLevels, counts in EngineHost.AudioLog, PlayerPrefs, opened URLs and the dialog.
 * Taps made while an animation, a slide or the staff roll runs are expected to do nothing.
 */
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Game over; escape, the ending and the review prompt; the home button and the system menu.
/// </summary>
public class EndingTest : GameTest
{
	/// <summary>
	/// Item id of the key; the slots report it as "Key".
	/// </summary>
	const int KEY = 11;
	MainScene mMain;
	Scene_GameOver mGameOver;
	Menu_Ending mMenu;

	public EndingTest()
	{
		mMain = new MainScene();
		EngineHost.OnLoadLevel = (iLevel) => {
			if (iLevel == "MAIN") mMain.build();
			if (iLevel == "GAMEOVER") scene((iRoot) => {
				mGameOver = MainScene.child(iRoot, "Scene_GameOver", Vector3.zero).AddComponent<Scene_GameOver>();
				GameObject lMenu = MainScene.child(iRoot, "Menu_GameOver", Vector3.zero);
				lMenu.AddComponent<Menu_GameOver>();
				mGameOver.buttonObj = MainScene.child(lMenu, "Buttons", Vector3.zero);
				// The two buttons sit 150 left and right under buttonObj, which the tests check is
				// hidden for the first second.
				button(mGameOver.buttonObj, "Btn_Title", -150);
				button(mGameOver.buttonObj, "Btn_Continue", 150);
				mGameOver.logoObj = MainScene.child(iRoot, "Logo", new Vector3(0, 200, 0));
			});
			if (iLevel == "ENDING") {
				scene((iRoot) => MainScene.child(iRoot, "Scene_Ending", Vector3.zero).AddComponent<Scene_Ending>());
				new GameObject("ReviewView").AddComponent<ReviewView>(); // a root: it keeps itself across loads
			}
		};
		AnimationClip lClip = new AnimationClip();
		lClip.name = "OpenDoor";
		lClip.length = 1;
		// A 1 s OpenDoor clip on the prefab. The escape test asserts it is still playing 0.6 s
		// after the ending loads and gone by the time the menu is up.
		Resources.Load<Animation>("UIs/OpenDoor").AddClip(lClip, lClip.name);
		Menu_Ending lMenu = transitionMenu<Menu_Ending>("UIs/Menu_Ending", 0.5f);
		// The menu's own animation is its first transition, so the 0.5 s bring-in also gates its
		// buttons.
		lMenu.mAnimation = lMenu.transitions[0];
		lMenu.TitleObj = MainScene.child(lMenu.gameObject, "TitleObj", Vector3.zero);
		// TitleObj starts hidden; after the staff roll it is expected shown and snsObj hidden.
		lMenu.TitleObj.SetActive(false);
		lMenu.snsObj = MainScene.child(lMenu.gameObject, "snsObj", Vector3.zero);
		button(lMenu.gameObject, "Btn_Title", -150);
		button(lMenu.gameObject, "Btn_Staff", 150);
	}

	static void button(GameObject iParent, string iName, float iX)
	{
		MainScene.tappable<BRMenuButton>(MainScene.child(iParent, iName, new Vector3(iX, -300, -10)));
	}

	/// <summary>Taps the object of that name in the scene (not the prefab).</summary>
	static void tap(string iName)
	{
		// GameObject.Find skips inactive objects, so hidden buttons cannot be tapped through this
		// helper.
		EngineHost.Tap(MainScene.screen(GameObject.Find(iName)));
	}

	static int count(string iClip)
	{
		// Counts exact name matches, so each sound is checked for how many times it played.
		return EngineHost.AudioLog.FindAll((iName) => iName == iClip).Count;
	}

	/// <summary>Wall 1 has a key pickup; the detail left of it has the bomb that takes the key, two pickups and the game over gimmick.</summary>
	void bombRoom(params int[] iCheckKeyId)
	{
		// Setting Wall_1's LeftViewID to DETAIL makes a leftward flick from Wall_1 lead to the
		// detail view.
		mMain.views = () => { View[] lViews = MainScene.defaultViews(); lViews[0].LeftViewID = MainScene.DETAIL; return lViews; };
		mMain.gimmicks = () => new[] { MainScene.gimmick(1), MainScene.gimmick(2), MainScene.gimmick(3), MainScene.gimmick(4), MainScene.gimmick(5) };
		MainScene.addGimmick<Gimmick_GetItem>("Wall_1", "KeyPickup", 1, new Vector3(0, 100, 0)).getItemID = KEY;
		MainScene.addGimmick<Gimmick_UseItem>("Detail", "Bomb", 2, new Vector3(0, 100, 0)).useItemID = KEY;
		MainScene.addGimmick<Gimmick_GetItem>("Detail", "WrapPickup", 4, new Vector3(-150, -100, 0)).getItemID = 1;
		MainScene.addGimmick<Gimmick_GetItem>("Detail", "ClenerPickup", 5, new Vector3(150, -100, 0)).getItemID = 3;
		Gimmick_GameOver lGimmick = MainScene.addGimmick<Gimmick_GameOver>("Detail", "GameOverGimmick", 3, new Vector3(250, 400, 0));
		// Ids of the gimmicks whose completion starts the game over. With 4 and 2, picking up the
		// cleaner (5) shows nothing, while the wrap pickup (4) starts it though the bomb (2) is
		// never used.
		lGimmick.checkKeyId = iCheckKeyId;
		lGimmick.GameOverObj = MainScene.child(MainScene.viewPrefab("Detail"), "GameOverObj", new Vector3(0, 0, -200));
		lGimmick.mGameOver = lGimmick.GameOverObj.AddComponent<GameOver>();
		// A 1 s fade from alpha 0, so half a second in, the second test expects alpha near 0.5,
		// between 0.3 and 0.7.
		lGimmick.mGameOver.time = 1;
		lGimmick.mGameOver.mSpriteRenderer = lGimmick.GameOverObj.AddComponent<SpriteRenderer>();
		lGimmick.mGameOver.mSpriteRenderer.color = new Color(0, 0, 0, 0);
		lGimmick.GameOverObj.SetActive(false);
		mMain.build();
	}

	/// <summary>Picks up the key, closes its window, selects it and goes left to the bomb.</summary>
	void takeKeyToBomb()
	{
		tap("KeyPickup");
		// The downward flick closes the pickup window, and tapping Icon selects the key before the
		// flick left.
		MainScene.flick(0, -300);
		EngineHost.Run(1);
		tap("Icon");
		MainScene.flick(-300, 0);
		EngineHost.Run(1);
		Assert.Equal("Detail", mMain.currentView());
	}

	string slotItem(int iSlot)
	{
		Item lItem = mMain.itemSlot.getItemSlot(iSlot).getItem();
		return lItem == null ? null : lItem.getStringID();
	}

	[Fact]
	public void gameOver()
	{
		bombRoom(2);
		takeKeyToBomb();
		tap("Bomb");
		// Using the bomb took the key, so slot 1 is empty.
		Assert.Null(slotItem(1));
		EngineHost.Frame();
		GameObject lCover = GameObject.Find("GameOverObj");
		Assert.True(lCover.activeInHierarchy);
		Assert.Equal(1, count("GAME_OVER"));
		MainScene.flick(0, -300);
		// The flick does nothing while the game-over cover is up.
		Assert.Equal("Detail", mMain.currentView());

		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 1, 3));
		Assert.Equal("GAMEOVER", EngineHost.LoadedLevels[0]);
		EngineHost.Frame();
		// BOMB plays once in the GAMEOVER scene's first frame, and the buttons and logo stay
		// hidden until about 1 s.
		Assert.Equal(1, count("BOMB"));
		Assert.False(mGameOver.buttonObj.activeSelf);
		Assert.False(mGameOver.logoObj.activeSelf);
		EngineHost.Run(1.1f);
		Assert.True(mGameOver.buttonObj.activeSelf && mGameOver.logoObj.activeSelf);

		tap("Btn_Continue");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 2, 2));
		Assert.Equal("MAIN", EngineHost.LoadedLevels[1]);
		// Continue reloads MAIN with the key back in slot 1, on the detail view, with the bomb
		// gimmick present again.
		Assert.Equal("Key", slotItem(1));
		Assert.Equal("Detail", mMain.currentView());
		Assert.NotNull(Object.FindObjectOfType<Gimmick_UseItem>());
	}

	[Fact]
	public void gameOverFollowsOnlyItsKeyGimmicksAndFadesOverItsTime()
	{
		bombRoom(4, 2);
		MainScene.flick(-300, 0);
		EngineHost.Run(1);
		tap("ClenerPickup");
		MainScene.flick(0, -300);
		EngineHost.Run(1);
		Assert.Null(GameObject.Find("GameOverObj"));
		tap("WrapPickup");
		EngineHost.Run(0.5f);
		float lAlpha = GameObject.Find("GameOverObj").GetComponent<SpriteRenderer>().color.a;
		Assert.InRange(lAlpha, 0.3f, 0.7f);
		Assert.Empty(EngineHost.LoadedLevels);
		Assert.True(EngineHost.RunUntil(() => slotItem(3) != null, 1));
		// The slots fill as Clener, Wrap, Key while the fade runs, and GAMEOVER loads within
		// another second.
		Assert.Equal(new[] { "Clener", "Wrap", "Key" }, new[] { slotItem(1), slotItem(2), slotItem(3) });
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 1, 1));
	}

	[Fact]
	public void gameOverButtonsWaitForTheBombAndActOnce()
	{
		Application.LoadLevel("GAMEOVER");
		EngineHost.Run(0.5f);
		// buttonObj is still inactive at 0.5 s, so the button is reached through its parent; this
		// early tap must not count.
		MainScene.tap(mGameOver.buttonObj.transform.Find("Btn_Title").gameObject);
		EngineHost.Run(0.6f);
		tap("Btn_Title");
		// Both taps come after the buttons appear; only the first acts, leaving TITLE as the one
		// extra load and a single BUTTON_SELECT.
		tap("Btn_Continue");
		EngineHost.Run(1);
		Assert.Equal(new[] { "GAMEOVER", "TITLE" }, EngineHost.LoadedLevels);
		Assert.Equal(1, count("BUTTON_SELECT"));
	}

	/// <summary>Runs the ending until its menu is up and the review prompt is asked (or would be).</summary>
	void untilMenu()
	{
		// The assignment inside the lambda stores the menu in mMenu; the extra 0.6 s covers its
		// 0.5 s bring-in.
		Assert.True(EngineHost.RunUntil(() => (mMenu = Object.FindObjectOfType<Menu_Ending>()) != null, 4));
		EngineHost.Run(0.6f);
	}

	[Fact]
	public void escapeAndEnding()
	{
		MainScene.addGimmick<Gimmick_ChangeScene>("Wall_1", "Exit", 1, new Vector3(0, 100, 0)).changeScene = Scene.ENDING;
		mMain.build();
		tap("Exit");
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "ENDING" }, EngineHost.LoadedLevels);
		EngineHost.Run(0.6f);
		Assert.False(BannerView.Last.isShown);
		Assert.True(GameObject.Find("OpenDoor(Clone)").GetComponent<Animation>().isPlaying);
		// The product is 1 only if CLEAR and ESCAPE have each played exactly once.
		Assert.Equal(1, count("CLEAR") * count("ESCAPE"));
		untilMenu();
		Assert.Null(GameObject.Find("OpenDoor(Clone)"));
		Assert.NotNull(GameObject.Find("EndDoor(Clone)"));
		Assert.True(BannerView.Last.isShown);
		Assert.Single(Object.FindObjectsOfType<Menu_Ending>());
		Assert.True(DialogManager.Instance.IsOpen);
		// Choosing the store opens one URL and stores ReviewCheck as 1.
		DialogManager.Instance.Press(true);
		Assert.Single(EngineHost.OpenedUrls);
		Assert.Equal(1, PlayerPrefs.GetInt(ReviewView.ReviewCheck, 0));

		tap("Btn_Staff");
		EngineHost.Run(1.2f);
		Assert.True(mMenu.TitleObj.activeInHierarchy);
		Assert.False(mMenu.snsObj.activeInHierarchy);
		tap("Btn_Title");
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count == 2, 1));
		Assert.Equal("TITLE", EngineHost.LoadedLevels[1]);
	}

	[Fact]
	public void endingMenuIgnoresTapsDuringItsAnimationAndTheStaffRoll()
	{
		Application.LoadLevel("ENDING");
		Assert.True(EngineHost.RunUntil(() => (mMenu = Object.FindObjectOfType<Menu_Ending>()) != null, 4));
		// This tap falls in the menu's bring-in and is ignored. Btn_Staff then starts the staff
		// roll, during which the next Btn_Title is ignored too; two BUTTON_SELECT sounds result,
		// from Staff and the last Title.
		tap("Btn_Title");
		EngineHost.Run(0.6f);
		DialogManager.Instance.Press(false);
		tap("Btn_Staff");
		tap("Btn_Title");
		EngineHost.Run(1.2f);
		Assert.Single(EngineHost.LoadedLevels);
		tap("Btn_Title");
		EngineHost.Run(1);
		Assert.Equal(new[] { "ENDING", "TITLE" }, EngineHost.LoadedLevels);
		Assert.Equal(2, count("BUTTON_SELECT"));
	}

	[Fact]
	public void reviewAsksAgainUntilTheStoreIsChosen()
	{
		for (int i = 0; i < 3; i++) {
			Application.LoadLevel("ENDING");
			EngineHost.Frame();
			untilMenu();
			Assert.True(i < 2 == DialogManager.Instance.IsOpen, "ending " + i);
			Assert.Equal(i < 2 ? 0 : 1, EngineHost.OpenedUrls.Count);
			Assert.Equal(i < 2 ? 0 : 1, PlayerPrefs.GetInt(ReviewView.ReviewCheck, 0));
			// Ending 0 declines and ending 1 accepts, so the prompt shows twice and not on ending
			// 2, where one URL and ReviewCheck 1 remain.
			if (i < 2) DialogManager.Instance.Press(i == 1);
		}
	}

	[Fact]
	public void changeSceneWithItemNeedsTheKeySelected()
	{
		mMain.gimmicks = () => new[] { MainScene.gimmick(1), MainScene.gimmick(2) };
		MainScene.addGimmick<Gimmick_GetItem>("Wall_1", "KeyPickup", 1, new Vector3(0, 100, 0)).getItemID = KEY;
		Gimmick_ChangeScene_UseItem lDoor = MainScene.addGimmick<Gimmick_ChangeScene_UseItem>("Wall_1", "Door", 2, new Vector3(0, -150, 0));
		lDoor.changeScene = Scene.ENDING;
		lDoor.keyItemStringID = "Key";
		mMain.build();
		tap("KeyPickup");
		MainScene.flick(0, -300);
		// The key is picked up but not selected, so the door does nothing. After Icon selects it,
		// the door loads ENDING.
		tap("Door");
		EngineHost.Run(1);
		Assert.Empty(EngineHost.LoadedLevels);
		tap("Icon");
		tap("Door");
		EngineHost.Run(0.1f);
		Assert.Equal(new[] { "ENDING" }, EngineHost.LoadedLevels);
	}

	/// <summary>MAIN with the system menu top left: its open button and two buttons, the first the home button.</summary>
	Menu_SystemButton systemMenu()
	{
		mMain.build();
		GameObject lRoot = new GameObject("Menu_SystemButton");
		lRoot.SetActive(false);
		// The root at x -250 is where the closed buttons rest, fully transparent.
		lRoot.transform.position = new Vector3(-250, 450, -200);
		Menu_SystemButton lMenu = lRoot.AddComponent<Menu_SystemButton>();
		lMenu.openButton = MainScene.tappable<BRMenuButton>(MainScene.child(lRoot, "Btn_System", Vector3.zero));
		lMenu.menuButtons = new[] { "Btn_Home", "Btn_Other" }.Select((iName) => {
			GameObject lButton = MainScene.child(lRoot, iName, Vector3.zero);
			lButton.AddComponent<SpriteRenderer>();
			// Only the first button carries Menu_Main, which makes it the home button.
			if (iName == "Btn_Home") lButton.AddComponent<Menu_Main>();
			return MainScene.tappable<BRMenuButton>(lButton);
		}).ToArray();
		lRoot.SetActive(true);
		return lMenu;
	}

	/// <summary>Each menu button's x and alpha.</summary>
	static string buttons(Menu_SystemButton iMenu)
	{
		// Each entry is "x/alpha"; open gives "-100/1 0/1", closed "-250/0 -250/0".
		return string.Join(" ", iMenu.menuButtons.Select((iButton) => iButton.transform.position.x + "/" + iButton.GetComponent<SpriteRenderer>().color.a));
	}

	[Fact]
	public void homeAndSystemMenu()
	{
		Menu_SystemButton lMenu = systemMenu();
		tap("Btn_System");
		EngineHost.Run(0.5f);
		Assert.Equal("-100/1 0/1", buttons(lMenu));
		tap("Btn_Home");
		// The second tap comes during the first's transition, so TITLE loads once with one
		// BUTTON_SELECT.
		tap("Btn_Home");
		EngineHost.Run(1);
		Assert.Equal(new[] { "TITLE" }, EngineHost.LoadedLevels);
		Assert.Equal(1, count("BUTTON_SELECT"));
	}

	[Fact]
	public void systemMenuIgnoresTapsWhileSliding()
	{
		Menu_SystemButton lMenu = systemMenu();
		Assert.Equal("-250/0 -250/0", buttons(lMenu));
		for (int i = 0; i < 3; i++) {
			tap("Btn_System");
			// Both taps land in the same frame, so the second is ignored while the menu slides.
			// The rounds go open, closed, open, which is why only i == 1 expects the closed
			// positions.
			tap("Btn_System");
			EngineHost.Run(0.5f);
			Assert.Equal(i == 1 ? "-250/0 -250/0" : "-100/1 0/1", buttons(lMenu));
		}
	}
}
