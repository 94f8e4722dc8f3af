using System;
using System.IO;
using System.Linq;
using Facebook;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Share, ads, the return reminder and sound.
/// </summary>
public class ServicesTest : GameTest
{
	/// <summary>
	/// The title scene's start objects: Scene_Title and the parts of Menu_Title it moves, after a finished download.
	/// </summary>
	private static void title()
	{
		PlayerPrefs.SetInt(LoadImage.AssetData, 1);
		scene(r => {
			Menu_Title lMenu = MainScene.child(r, "Menu_Title", Vector3.zero).AddComponent<Menu_Title>();
			lMenu.startButton = MainScene.child(lMenu.gameObject, "btn_start", Vector3.zero);
			lMenu.continueButton = MainScene.child(lMenu.gameObject, "btn_reset", Vector3.zero);
			lMenu.taptostartObj = MainScene.child(lMenu.gameObject, "btn_taptostart", Vector3.zero);
			Scene_Title lScene = MainScene.child(r, "Scene_Title", Vector3.zero).AddComponent<Scene_Title>();
			lScene.menuButton = lMenu;
			lScene.TitleLogo = MainScene.child(r, "TitleLogo", Vector3.zero);
		});
	}

	private static void load(string iLevel)
	{
		Application.LoadLevel(iLevel);
		EngineHost.Frame();
	}

	/// <summary>
	/// Runs the action with the console captured; gives what the game logged.
	/// </summary>
	private static string logOf(Action iAction)
	{
		TextWriter lOut = Console.Out;
		StringWriter lLog = new StringWriter();
		Console.SetOut(lLog);
		try {
			iAction();
		} finally {
			Console.SetOut(lOut);
		}
		return lLog.ToString();
	}

	[Fact]
	public void share()
	{
		SnsPlugin.LastText = null;
		AndroidFacebook.LastFeed = null;
		AndroidFacebook.FeedCount = 0;
		AnalyticsWrapper.Events.Clear();
		GameObject lTwitter = null, lFacebook = null;
		scene(r => {
			GameObject lMenu = MainScene.child(r, "Menu_Sns", Vector3.zero);
			lMenu.AddComponent<FBPostPlugin>();
			lMenu.AddComponent<Menu_Sns>();
			lTwitter = MainScene.tappable<BRMenuButton>(MainScene.child(lMenu, "Twitter", new Vector3(-150, 0, 0))).gameObject;
			lFacebook = MainScene.tappable<BRMenuButton>(MainScene.child(lMenu, "FaceBook", new Vector3(150, 0, 0))).gameObject;
		});

		MainScene.tap(lTwitter);
		string[] lTweet = SnsPlugin.LastText.Split('\n');
		Assert.Equal(3, lTweet.Length);
		Assert.StartsWith("#", lTweet[1]);
		Assert.StartsWith("https://play.google.com/store/apps/details?id=", lTweet[2]);

		// Init waits a second, login waits for the user (1.5 s), then the post; the menu hears of the success.
		AndroidFacebook.LoginSeconds = 1.5f;
		string lLog = logOf(() => {
			MainScene.tap(lFacebook);
			EngineHost.Run(2.5f);
			Assert.Null(AndroidFacebook.LastFeed);
			EngineHost.Run(1);
		});
		Assert.Equal(1, AndroidFacebook.FeedCount);
		Assert.Equal(lTweet[2], AndroidFacebook.LastFeed["link"]);
		Assert.Equal(lTweet[0] + "\n" + lTweet[1], AndroidFacebook.LastFeed["linkCaption"]);
		Assert.NotEmpty(AndroidFacebook.LastFeed["linkName"]);
		Assert.Contains("SUCESSEDE", lLog);

		// Once logged in, a second share posts at once.
		MainScene.tap(lFacebook);
		EngineHost.Frame();
		Assert.Equal(2, AndroidFacebook.FeedCount);
		Assert.Equal(new[] { "BTN Twitter", "BTN FaceBook", "BTN FaceBook" }, AnalyticsWrapper.Events);
		Assert.Equal(new[] { "BUTTON_SELECT", "BUTTON_SELECT", "BUTTON_SELECT" }, EngineHost.AudioLog);
	}

	/// <summary>
	/// The main scene with a counted object by name (Globe) and one by tag (Lamp, tagged Bell) beside it on wall 1.
	/// </summary>
	private static (GameObject, GameObject) counted()
	{
		GameObject lGlobe = MainScene.child(MainScene.viewPrefab("Wall_1"), "Globe", new Vector3(0, 200, 0));
		lGlobe.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		GameObject lLamp = MainScene.child(MainScene.viewPrefab("Wall_1"), "Lamp", new Vector3(100, 200, 0));
		lLamp.tag = "Bell";
		lLamp.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		MainScene lMain = new MainScene();
		lMain.checkObj = new[] { "Globe", "Bell" };
		lMain.build();
		return (GameObject.Find("Globe"), GameObject.Find("Lamp"));
	}

	private static void taps(GameObject iObject, int iCount)
	{
		for (int i = 0; i < iCount; i++) {
			MainScene.tap(iObject);
		}
	}

	[Fact]
	public void ads()
	{
		InterstitialAd.ShownCount = 0;
		EngineHost.OnLoadLevel = (iLevel) => {
			if (iLevel == "TITLE") {
				title();
			} else if (iLevel == "ENDING") {
				new GameObject("Scene_Ending").AddComponent<Scene_Ending>();
			}
		};
		new GameObject("Scene_DalrimexLogo").AddComponent<Scene_DalrimexLogo>();
		EngineHost.Frame();
		BannerView lBanner = BannerView.Last;
		Assert.False(lBanner.isShown);
		load("TITLE");
		Assert.True(lBanner.isShown);
		load("MAIN");
		(GameObject lGlobe, GameObject lLamp) = counted();
		Assert.True(lBanner.isShown);
		taps(lGlobe, 4);
		Assert.Equal(0, InterstitialAd.ShownCount);
		MainScene.tap(lLamp);
		Assert.Equal(1, InterstitialAd.ShownCount);

		// The ending hides the banner until the end door.
		load("ENDING");
		Assert.False(lBanner.isShown);
		Assert.True(EngineHost.RunUntil(() => lBanner.isShown, 5));
		Assert.Same(lBanner, BannerView.Last);
	}

	[Fact]
	public void adsCountOnlyQuickPressesOnCountedObjects()
	{
		InterstitialAd.ShownCount = 0;
		(GameObject lGlobe, GameObject _) = counted();
		Vector2 lGlobeAt = MainScene.screen(lGlobe);

		// A press elsewhere, a flick (even from the object) or a pause longer than rotateTime starts again.
		taps(lGlobe, 4);
		EngineHost.Tap(new Vector2(320, 900));
		taps(lGlobe, 3);
		EngineHost.Flick(lGlobeAt, lGlobeAt + new Vector2(0, -300));
		taps(lGlobe, 4);
		EngineHost.Run(1.1f);
		taps(lGlobe, 4);
		Assert.Equal(0, InterstitialAd.ShownCount);
		Assert.Equal(15, EngineHost.AudioLog.Count(c => c == "TAP"));

		// The fifth quick press shows an interstitial and the count starts again.
		taps(lGlobe, 1);
		Assert.Equal(1, InterstitialAd.ShownCount);
		taps(lGlobe, 4);
		Assert.Equal(1, InterstitialAd.ShownCount);
		taps(lGlobe, 1);
		Assert.Equal(2, InterstitialAd.ShownCount);

		// A release on another object plays no TAP.
		EngineHost.AudioLog.Clear();
		EngineHost.TouchDown(lGlobeAt);
		EngineHost.Frame();
		EngineHost.TouchMove(lGlobeAt + new Vector2(100, 0));
		EngineHost.Frame();
		EngineHost.TouchUp();
		EngineHost.Run(0.1f);
		Assert.DoesNotContain("TAP", EngineHost.AudioLog);
	}

	[Fact]
	public void returnReminder()
	{
		AlertView.Scheduled.Clear();
		AlertView.Cancelled.Clear();
		scene(r => MainScene.child(r, "AlertManager", Vector3.zero).AddComponent<AlertManager>().useAlert = true);
		int lBefore = reminderSeconds();
		EngineHost.Pause(true);
		Assert.InRange(AlertView.Scheduled[1], Math.Min(lBefore, reminderSeconds()), Math.Max(lBefore, reminderSeconds()));
		EngineHost.Pause(false);
		Assert.Empty(AlertView.Scheduled);
		Assert.Equal(new[] { 0, 1 }, AlertView.Cancelled);
		Application.Quit();
		Assert.Equal(new[] { 1 }, AlertView.Scheduled.Keys);
	}

	/// <summary>
	/// Three days, plus the time to 20:00 today in whole minutes, as the reminder counts it.
	/// </summary>
	private static int reminderSeconds()
	{
		return 259200 + 3600 * (19 - DateTime.Now.Hour) + 60 * (60 - DateTime.Now.Minute);
	}

	[Fact]
	public void returnReminderOffSchedulesNothing()
	{
		AlertView.Scheduled.Clear();
		AlertView.Cancelled.Clear();
		scene(r => MainScene.child(r, "AlertManager", Vector3.zero).AddComponent<AlertManager>());
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Application.Quit();
		Assert.Empty(AlertView.Scheduled);
		Assert.Empty(AlertView.Cancelled);
	}

	[Fact]
	public void sound()
	{
		title();
		AudioSource lBGM = SoundManager.GetInstance().GetComponent<AudioSource>();
		EngineHost.Run(0.2f);
		Assert.Equal(0.7f, lBGM.volume, 3);

		// MAIN fades the title music out over the load, then plays its own.
		load("MAIN");
		new MainScene().build();
		EngineHost.Run(1);
		Assert.InRange(lBGM.volume, 0.3f, 0.4f);
		Assert.Equal("TITLE", lBGM.clip.name);
		EngineHost.Run(1.1f);
		Assert.Equal("MAIN", lBGM.clip.name);
		Assert.True(lBGM.isPlaying && lBGM.loop);
		Assert.Equal(new[] { "TITLE", "MAIN" }, EngineHost.AudioLog);

		SoundManager.GetInstance().StopBGM(0.5f);
		EngineHost.Run(0.6f);
		Assert.False(lBGM.isPlaying);
		SoundManager.GetInstance().PlaySE(SEList.NONE);
		SoundManager.GetInstance().PlaySE(SEList.DOOR);
		Assert.Equal(new[] { "TITLE", "MAIN", "DOOR" }, EngineHost.AudioLog);

		// activityOnPlaySe plays on each enable.
		GameObject lRoot = scene(r => MainScene.child(r, "Effect", Vector3.zero).AddComponent<activityOnPlaySe>().onActiovitySe = SEList.OPEN_WINDOW);
		lRoot.SetActive(false);
		lRoot.SetActive(true);
		Assert.Equal(2, EngineHost.AudioLog.Count(c => c == "OPEN_WINDOW"));
	}

	[Fact]
	public void soundFadesInAndNewTrackDropsRunningFade()
	{
		SoundManager lSound = SoundManager.GetInstance();
		AudioSource lBGM = lSound.GetComponent<AudioSource>();
		lSound.PlayBGM(BGMList.CLEAR, 1, 2);
		EngineHost.Run(1);
		Assert.InRange(lBGM.volume, 0.45f, 0.55f);
		lSound.StopBGM(2);
		EngineHost.Run(0.5f);
		lSound.PlayBGM(BGMList.GAME_OVER, 0.4f, 0);
		EngineHost.Run(2);
		Assert.True(lBGM.isPlaying);
		Assert.Equal(0.4f, lBGM.volume, 3);
	}
}
