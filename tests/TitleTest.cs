using System.IO;
using UnityEngine;
using Xunit;
using SaveData = SharedWisePreference;

/// <summary>
/// The title, a new game, save and continue, and the play timer.
/// </summary>
public class TitleTest : GameTest
{
	private MainScene mMain;
	private GameObject mLogo, mStart, mContinue, mTapToStart, mHome;
	private Menu_Title mMenu;
	private Menu_Reset mReset;

	/// <summary>
	/// The images and the flag of an earlier download.
	/// </summary>
	public TitleTest()
	{
		PlayerPrefs.SetInt(LoadImage.AssetData, 1);
		Directory.CreateDirectory(mDataPath + "/GameEnding");
		foreach (string lName in new[] { "OpenDoor", "GameEnding", "StaffRoll" }) {
			File.WriteAllText(mDataPath + "/GameEnding/" + lName, "STANDIN-BUNDLE\nSprite\n" + lName + "\n4 4\n");
		}
		setUp();
	}

	/// <summary>
	/// What a run of the program starts with: the prefabs and the scenes to build. MAIN has a key
	/// and a red panel to pick up on wall 1, a way from wall 4 into the detail, and a panel switch there.
	/// </summary>
	private void setUp()
	{
		mMain = new MainScene();
		mMain.gimmicks = () => new[] { MainScene.gimmick(1), MainScene.gimmick(2), MainScene.gimmick(3) };
		MainScene.addGimmick<Gimmick_GetItem>("Wall_1", "Key", 1, new Vector3(0, 100, 0)).getItemID = 11;
		MainScene.addGimmick<Gimmick_GetItem>("Wall_1", "Panel", 2, new Vector3(0, -100, 0)).getItemID = 5;
		MainScene.addGimmick<Gimmick_ChangeView>("Wall_4", "ToDetail", 3, Vector3.zero).changeViewName = "Detail";
		GameObject lDetail = MainScene.viewPrefab("Detail");
		PanelSwitch lSwitch = MainScene.child(lDetail, "PanelSwitch", Vector3.zero).AddComponent<PanelSwitch>();
		lSwitch.lampSwitch = MainScene.child(lSwitch.gameObject, "Lamp", Vector3.zero).AddComponent<Switch>();
		lSwitch.panelLocator = MainScene.child(lSwitch.gameObject, "PanelLocator", Vector3.zero).transform;
		MainScene.tappable<BRMenuButton>(MainScene.child(lSwitch.gameObject, "TapPanelRange", Vector3.zero));
		EngineHost.OnLoadLevel = (iLevel) => {
			if (iLevel == "TITLE") {
				titleScene();
			} else {
				main();
			}
		};
	}

	/// <summary>
	/// The TITLE scene as the scene holds it.
	/// </summary>
	private void titleScene()
	{
		GameObject lLoadObject = null;
		scene((iRoot) => {
			Scene_Title lScene = MainScene.child(iRoot, "Scene_Title", Vector3.zero).AddComponent<Scene_Title>();
			lScene.TitleLogo = mLogo = MainScene.child(iRoot, "TitleLogo", Vector3.zero);
			lScene.menuButton = mMenu = MainScene.child(iRoot, "Menu_Title", Vector3.zero).AddComponent<Menu_Title>();
			mStart = mMenu.startButton = button(mMenu.gameObject, "btn_start", -400);
			mContinue = mMenu.continueButton = button(mMenu.gameObject, "btn_reset", 400);
			mTapToStart = mMenu.taptostartObj = button(mMenu.gameObject, "btn_taptostart", 0);
			mMenu.DownloadView = MainScene.child(iRoot, "DownloadView", Vector3.zero);
			mMenu.DownloadView.SetActive(false);
			mReset = MainScene.child(iRoot, "ResetView", Vector3.zero).AddComponent<Menu_Reset>();
			mReset.gameObject.SetActive(false);
			mReset.titleObj = mMenu.gameObject;
			mReset.Message = MainScene.child(mReset.gameObject, "Message", Vector3.zero).AddComponent<TextMesh>();
			button(mReset.gameObject, "btn_Reset", -140, 0);
			button(mReset.gameObject, "btn_Cancel", 140, 0);
			mMenu.ResetView = mReset.gameObject;
			// A root of its own, as it keeps itself with DontDestroyOnLoad.
			lLoadObject = new GameObject("LoadImage");
			lLoadObject.SetActive(false);
			LoadImage lLoad = lLoadObject.AddComponent<LoadImage>();
			lLoad.mViewsCtrl = Resources.Load<Views>("Data/Views");
			lLoad.mItemsCtrl = Resources.Load<Items>("Data/Items");
			lLoad._Progress = MainScene.child(mMenu.DownloadView, "Progress", Vector3.zero);
			lLoad.fileCheck = MainScene.child(mMenu.DownloadView, "FileCheck", Vector3.zero).AddComponent<TextMesh>();
		});
		lLoadObject.SetActive(true);
		EngineHost.Frame();
	}

	private static GameObject button(GameObject iMenu, string iName, float iX, float iY = -300)
	{
		return MainScene.tappable<BRMenuButton>(MainScene.child(iMenu, iName, new Vector3(iX, iY, 0))).gameObject;
	}

	/// <summary>
	/// MAIN with its home menu.
	/// </summary>
	private void main()
	{
		mMain.build();
		GameObject lMenu = MainScene.child(mMain.root, "Menu_Main", Vector3.zero);
		lMenu.AddComponent<Menu_Main>();
		mHome = MainScene.tappable<BRMenuButton>(MainScene.child(lMenu, "Btn_Home", new Vector3(250, 500, -100))).gameObject;
	}

	/// <summary>
	/// Tap to start, then waits until the buttons can be tapped.
	/// </summary>
	private void tapToStart()
	{
		MainScene.tap(mTapToStart);
		EngineHost.Run(2.6f);
	}

	/// <summary>
	/// Taps and waits until the asked-for scene is loaded.
	/// </summary>
	private void tapToLoad(GameObject iButton, string iLevel)
	{
		int lCount = EngineHost.LoadedLevels.Count;
		MainScene.tap(iButton);
		Assert.True(EngineHost.RunUntil(() => EngineHost.LoadedLevels.Count > lCount, 3));
		Assert.Equal(iLevel, EngineHost.LoadedLevels[lCount]);
	}

	/// <summary>
	/// Picks up the key and the panel on wall 1, puts the panel in the switch in the detail (reached
	/// from wall 4), and plays on for iSeconds.
	/// </summary>
	private void play(float iSeconds)
	{
		MainScene.tap(GameObject.Find("Key"));
		MainScene.flick(0, -300);
		MainScene.tap(GameObject.Find("Panel"));
		MainScene.flick(0, -300);
		EngineHost.Run(0.5f);
		MainScene.flick(-300, 0);
		EngineHost.Run(0.5f);
		MainScene.tap(GameObject.Find("ToDetail"));
		EngineHost.Run(0.5f);
		MainScene.tap(mMain.itemSlot.getItemSlot(2).transform.Find("Icon").gameObject);
		MainScene.tap(GameObject.Find("TapPanelRange"));
		EngineHost.Run(iSeconds);
	}

	private string slot(int iID)
	{
		Item lItem = mMain.itemSlot.getItemSlot(iID).getItem();
		return lItem == null ? null : lItem.getStringID();
	}

	private static float timer()
	{
		return TimerManager.GetInstance().getTimer();
	}

	[Fact]
	public void title()
	{
		titleScene();
		Assert.True(mTapToStart.activeSelf);
		Assert.False(mStart.activeSelf || mContinue.activeSelf);
		Assert.Contains("TITLE", EngineHost.AudioLog);

		MainScene.tap(mTapToStart);
		Assert.False(mTapToStart.activeSelf);
		Assert.Contains("BUTTON_SELECT", EngineHost.AudioLog);
		Assert.True(EngineHost.RunUntil(() => !mLogo.GetComponent<iTween>(), 3));
		Assert.Equal(350, mLogo.transform.localPosition.y, 1);
		Assert.Equal(-140, mStart.transform.localPosition.x, 1);
		Assert.Equal(140, mContinue.transform.localPosition.x, 1);
		EngineHost.Run(0.6f);

		MainScene.tap(mStart);
		Assert.True(TransitionManager.GetInstance().isState(TransitionState.IN));
		Assert.True(SaveData.GetInstance().getSaveData());
		Assert.True(EngineHost.RunUntil(() => TransitionManager.GetInstance().isState(TransitionState.IDLE), 2));
		Assert.Empty(EngineHost.LoadedLevels);
		EngineHost.Run(1);
		Assert.Equal(new[] { "MAIN" }, EngineHost.LoadedLevels);
	}

	[Fact]
	public void titleButtonsWaitForTheLogoAndTakeOneTap()
	{
		titleScene();
		MainScene.tap(mTapToStart);
		EngineHost.Run(1.2f);
		MainScene.tap(mStart);
		Assert.True(EngineHost.RunUntil(() => !mLogo.GetComponent<iTween>(), 3));
		MainScene.tap(mContinue);
		Assert.False(SaveData.GetInstance().getSaveData());
		Assert.Empty(EngineHost.LoadedLevels);

		EngineHost.Run(0.5f);
		MainScene.tap(mStart);
		MainScene.tap(mContinue);
		MainScene.tap(mStart);
		Assert.False(mReset.gameObject.activeSelf);
		EngineHost.Run(2);
		Assert.Equal(new[] { "MAIN" }, EngineHost.LoadedLevels);
	}

	[Fact]
	public void newGame()
	{
		PlayerPrefs.SetInt(ReviewView.ReviewCheck, 1);
		main();
		play(2);
		tapToLoad(mHome, "TITLE");
		tapToStart();
		MainScene.tap(mContinue);
		Assert.True(mReset.gameObject.activeSelf);
		Assert.False(mMenu.gameObject.activeSelf);
		MainScene.tap(GameObject.Find("btn_Cancel"));
		Assert.True(mMenu.gameObject.activeSelf);
		Assert.False(mReset.gameObject.activeSelf);

		MainScene.tap(mContinue);
		tapToLoad(GameObject.Find("btn_Reset"), "MAIN");
		Assert.Equal("Wall_1", mMain.currentView());
		Assert.NotNull(GameObject.Find("Key"));
		Assert.Null(slot(1));
		Assert.InRange(timer(), 0, 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt(LoadImage.AssetData));
		Assert.Equal(1, PlayerPrefs.GetInt(ReviewView.ReviewCheck));
	}

	[Fact]
	public void resetWithNoSaveStartsAtOnce()
	{
		titleScene();
		tapToStart();
		tapToLoad(mContinue, "MAIN");
	}

	[Fact]
	public void saveAndContinue()
	{
		main();
		play(3);
		float lTime = timer();
		tapToLoad(mHome, "TITLE");
		EngineHost.Run(3);
		tapToStart();
		tapToLoad(mStart, "MAIN");
		restored(lTime);

		lTime = timer();
		tapToLoad(mHome, "TITLE");
		EngineHost.Reset();
		setUp();
		titleScene();
		tapToStart();
		tapToLoad(mStart, "MAIN");
		restored(lTime);
	}

	/// <summary>
	/// The view, the panel, the slots and the time as left; then back to the wall it came from,
	/// round to wall 1 where the pickups are gone, and into the detail again.
	/// </summary>
	private void restored(float iTime)
	{
		Assert.Equal("Detail", mMain.currentView());
		Assert.Equal(1, GameObject.Find("PanelLocator").transform.childCount);
		Assert.Equal("Key", slot(1));
		Assert.Null(slot(2));
		Assert.InRange(timer(), iTime, iTime + 1);
		MainScene.flick(0, -300);
		EngineHost.Run(0.5f);
		Assert.Equal("Wall_4", mMain.currentView());
		MainScene.flick(300, 0);
		EngineHost.Run(0.5f);
		Assert.Equal("Wall_1", mMain.currentView());
		Assert.Null(GameObject.Find("Key"));
		Assert.Null(GameObject.Find("Panel"));
		MainScene.flick(-300, 0);
		EngineHost.Run(0.5f);
		MainScene.tap(GameObject.Find("ToDetail"));
		EngineHost.Run(0.5f);
	}

	[Fact]
	public void playTimer()
	{
		main();
		EngineHost.Run(2);
		float lTime = timer();
		Assert.InRange(lTime, 1.9f, 2.1f);
		tapToLoad(mHome, "TITLE");
		float lStopped = timer();
		EngineHost.Run(3);
		Assert.Equal(lStopped, timer());

		// What the scene change saved is read back in a new run.
		EngineHost.Reset();
		Assert.InRange(timer(), lTime, lTime + 0.1f);
	}
}
