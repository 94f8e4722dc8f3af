using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The first-run download of the game images, and the images put on rooms, items and the ending.
/// </summary>
public class DownloadTest : GameTest
{
	/// <summary>
	/// The error text the tests wait for, in mLoadingText when the server cannot be reached and in
	/// fileCheck when a file is not a bundle.
	/// </summary>
	private const string ERROR = "エラー：再起動してください";
	/// <summary>
	/// This order is the order asserted for the loader's GameEnding array, and ImageSetView's setId
	/// indexes into it (2 is StaffRoll).
	/// </summary>
	private static readonly string[] ENDINGS = { "OpenDoor", "GameEnding", "StaffRoll" };

	private Menu_Title mTitle;
	private LoadImage mLoader;
	private Transform mBar;
	private TextMesh mLoadingText;

	/// <summary>
	/// Writes a stand-in bundle (see stubs/UnityEngine/AssetBundle.cs) named after its file.
	/// </summary>
	private static void bundle(string iFolder, string iPath, string iType = "Sprite")
	{
		string lPath = Path.Combine(iFolder, iPath);
		Directory.CreateDirectory(Path.GetDirectoryName(lPath));
		// The asset takes the last part of the path as its name, so Room/Wall_1 loads as a sprite
		// named Wall_1. This is what the sprite-name assertions compare with.
		File.WriteAllText(lPath, "STANDIN-BUNDLE\n" + iType + "\n" + Path.GetFileName(iPath) + "\n665 680\n");
	}

	/// <summary>
	/// Every ending, room and item image of the default data, into the folder; returns it.
	/// </summary>
	private static string images(string iFolder)
	{
		// Paths are GameEnding/<name>, Room/<view id> and Item/<item id>. The tests use the same
		// layout both as the served folder and as the local cache under mDataPath.
		foreach (string lPath in ENDINGS.Select(i => "GameEnding/" + i)
			.Concat(MainScene.defaultViews().Select(i => "Room/" + i.getStringID()))
			.Concat(MainScene.defaultItems().Select(i => "Item/" + i.getStringID()))) {
			bundle(iFolder, lPath);
		}
		return iFolder;
	}

	/// <summary>
	/// A later run: the images were downloaded and the flag saved by an earlier one.
	/// </summary>
	private void downloaded()
	{
		images(mDataPath);
		// A flag of 1 tells the loader that the files are already local. The error tests assert
		// that it is back at 0.
		PlayerPrefs.SetInt(LoadImage.AssetData, 1);
	}

	private static GameObject child(GameObject iParent, string iName, bool iActive = true)
	{
		GameObject lObject = MainScene.child(iParent, iName, Vector3.zero);
		lObject.SetActive(iActive);
		return lObject;
	}

	/// <summary>
	/// The TITLE scene: the data, Menu_Title with its DownloadView (progress bar, text) and tap-to-start, and the
	/// LoadImage object on its own root (it keeps itself across scene loads).
	/// </summary>
	private void title()
	{
		GameObject lKept = new GameObject("LoadImage"), lScene = new GameObject("Scene");
		lKept.SetActive(false);
		lScene.SetActive(false);
		mLoader = lKept.AddComponent<LoadImage>();
		(mLoader.mViewsCtrl = child(lScene, "Views").AddComponent<Views>()).List = MainScene.defaultViews();
		(mLoader.mItemsCtrl = child(lScene, "Items").AddComponent<Items>()).List = MainScene.defaultItems();
		// _Progress and fileCheck start hidden on the kept root; the first-run test later expects
		// _Progress shown during image loading and hidden after.
		mLoader._Progress = child(lKept, "_Progress", false);
		mLoader.fileCheck = child(lKept, "fileCheck", false).AddComponent<TextMesh>();
		GameObject lMenu = child(lScene, "Menu_Title");
		mTitle = lMenu.AddComponent<Menu_Title>();
		mTitle.taptostartObj = child(lMenu, "btn_taptostart");
		// DownloadView starts inactive; the first-run test expects it shown after one frame and
		// hidden again once the download ends.
		mTitle.DownloadView = child(lMenu, "DownloadView", false);
		DownloadView lView = mTitle.DownloadView.AddComponent<DownloadView>();
		lView._CallBackObj = lMenu;
		mLoadingText = lView._LoadingText = child(mTitle.DownloadView, "_LoadingText").AddComponent<TextMesh>();
		lView._Progress = child(mTitle.DownloadView, "Progress");
		Progress lProgress = lView._Progress.AddComponent<Progress>();
		lProgress.bar = child(lView._Progress, "bar");
		// mBar is the bar's content. Its localScale.x rising above 0 is the first-run test's sign
		// that downloading has begun.
		mBar = child(lProgress.bar, "barContent").transform;
		lKept.SetActive(true);
		lScene.SetActive(true);
	}

	/// <summary>
	/// Leaves the title for MAIN and builds it.
	/// </summary>
	private static void toMain(MainScene iMain)
	{
		Application.LoadLevel("MAIN");
		// The frame lets the level load take effect before MainScene builds the MAIN content on
		// top of it.
		EngineHost.Frame();
		iMain.build();
	}

	/// <summary>
	/// An object of a prefab that shows a loaded image.
	/// </summary>
	private static ImageSetView imageView(GameObject iObject, ImageSetView.FilePath iPath)
	{
		ImageSetView lImage = iObject.AddComponent<ImageSetView>();
		// Reuses a SpriteRenderer already on the prefab, such as the item icon's, and adds one
		// only when none is there.
		lImage.mSpriteRenderer = iObject.GetComponent<SpriteRenderer>() ?? iObject.AddComponent<SpriteRenderer>();
		lImage.mFilePath = iPath;
		return lImage;
	}

	/// <summary>
	/// The room image of a view prefab.
	/// </summary>
	private static void roomImage(string iStringID)
	{
		GameObject lPrefab = MainScene.viewPrefab(iStringID);
		imageView(child(lPrefab, "Image"), ImageSetView.FilePath.ROOM).mView = lPrefab.GetComponent<ViewController>();
	}

	private static string sprite(GameObject iObject)
	{
		Sprite lSprite = iObject.GetComponentInChildren<SpriteRenderer>().sprite;
		// Null until an image has been set, which is what the RunUntil waits poll.
		return lSprite ? lSprite.name : null;
	}

	private static string[] names(Sprite[] iSprites)
	{
		// Empty slots become null, so a partly filled array shows where loading stopped.
		return iSprites.Select(i => i ? i.name : null).ToArray();
	}

	[Fact]
	public void firstRunDownloadsTheGameImages()
	{
		// The server reads from mDataPath/Server, apart from the cache folders the loader writes
		// under mDataPath.
		using (DownloadServer lServer = DownloadServer.Start(images(Path.Combine(mDataPath, "Server")))) {
			EngineHost.HostMap["download.example"] = "127.0.0.1:" + lServer.Port;
			title();
			EngineHost.Frame();
			Assert.True(mTitle.DownloadView.activeSelf);
			Assert.False(mTitle.taptostartObj.activeSelf);
			Assert.True(EngineHost.RunUntil(() => mBar.localScale.x > 0, 10));
			Assert.True(mTitle.DownloadView.activeSelf);
			// The bar must grow within 10 s and the view must close within 30 s. After one more
			// frame, _Progress is shown while images load and before tap-to-start appears.
			Assert.True(EngineHost.RunUntil(() => !mTitle.DownloadView.activeSelf, 30));
			EngineHost.Frame();
			Assert.True(mLoader._Progress.activeSelf);
			Assert.True(EngineHost.RunUntil(() => mTitle.taptostartObj.activeSelf, 30));
		}
		Assert.Equal(1, PlayerPrefs.GetInt(LoadImage.AssetData));
		Assert.False(mLoader._Progress.activeSelf);
		Assert.Equal(ENDINGS, names(mLoader.GameEnding));
		Assert.Equal(MainScene.defaultViews().Select(i => i.getStringID()), names(mLoader.RoomImage));
		Assert.Equal(MainScene.defaultItems().Select(i => i.getStringID()), names(mLoader.ItemImage));

		// The player quits; the next run downloads nothing, the images come from the cache.
		Application.Quit();
		// The second title scene shows tap-to-start at once and never opens DownloadView, which
		// passes only if the saved flag and files outlast EngineHost.Reset.
		EngineHost.Reset();
		title();
		EngineHost.Frame();
		Assert.True(mTitle.taptostartObj.activeSelf);
		Assert.True(EngineHost.RunUntil(() => mLoader.loadCompleteFlg, 10));
		Assert.False(mTitle.DownloadView.activeSelf);
		Assert.False(mLoader._Progress.activeSelf);
		Assert.Equal(ENDINGS, names(mLoader.GameEnding));
	}

	[Fact]
	public void unreachableServerShowsTheErrorText()
	{
		// The server is started only to get a port and is disposed before the title runs, so every
		// request to download.example fails.
		DownloadServer lServer = DownloadServer.Start(images(Path.Combine(mDataPath, "Server")));
		EngineHost.HostMap["download.example"] = "127.0.0.1:" + lServer.Port;
		lServer.Dispose();
		title();
		Assert.True(EngineHost.RunUntil(() => mLoadingText.text == ERROR, 10));
		EngineHost.Run(2);
		Assert.True(mTitle.DownloadView.activeSelf);
		Assert.False(mTitle.taptostartObj.activeSelf);
		// After the error, no Room folder is written and the flag stays 0, so the next start tries
		// the download again.
		Assert.False(Directory.Exists(Path.Combine(mDataPath, "Room")));
		Assert.Equal(0, PlayerPrefs.GetInt(LoadImage.AssetData));
	}

	[Fact]
	public void badBundleClearsTheFlag()
	{
		// First run: a downloaded file that is no bundle stops the loading with the error text.
		string lServed = images(Path.Combine(mDataPath, "Server"));
		// Wall_3 on the server becomes plain text, so it fails the bundle check after download.
		File.WriteAllText(Path.Combine(lServed, "Room", "Wall_3"), "not a bundle");
		using (DownloadServer lServer = DownloadServer.Start(lServed)) {
			EngineHost.HostMap["download.example"] = "127.0.0.1:" + lServer.Port;
			title();
			Assert.True(EngineHost.RunUntil(() => mLoader.fileCheck.text == ERROR, 30));
		}
		EngineHost.Run(2);
		Assert.True(mLoader.fileCheck.gameObject.activeSelf);
		Assert.False(mTitle.taptostartObj.activeSelf);
		// Loading stopped at the bad room image, so no item image was ever loaded.
		Assert.Null(mLoader.ItemImage[0]);

		// A later run with a file gone: the flag is cleared so that the next run downloads again.
		EngineHost.Reset();
		downloaded();
		File.Delete(Path.Combine(mDataPath, "Item", "Key"));
		title();
		// The loader destroys itself, which makes it test false, and the assertion below shows it
		// has reset the flag to 0.
		Assert.True(EngineHost.RunUntil(() => !mLoader, 10));
		Assert.Equal(0, PlayerPrefs.GetInt(LoadImage.AssetData));
	}

	[Fact]
	public void imagesPutOnRoomsItemsAndTheEnding()
	{
		downloaded();
		roomImage("Wall_1");
		GameObject lIcon = Resources.Load<UI_ItemIcon>("Items/Icons/ItemIcon_Key").gameObject;
		// The Key icon prefab from Resources shows the Item/Key image once it is in the item slot.
		imageView(lIcon, ImageSetView.FilePath.ITEM).mItem = lIcon.GetComponent<UI_ItemIcon>();
		MainScene lMain = new MainScene();
		lMain.gimmicks = () => new[] { MainScene.gimmick(1) };
		// Gimmick 1 on Wall_1 gives item 11, which the slot shows as Key.
		MainScene.addGimmick<Gimmick_GetItem>("Wall_1", "Key", 1, new Vector3(100, 0, 0)).getItemID = 11;
		GameObject lEnding = null;
		EngineHost.OnLoadLevel = (iLevel) => {
			if (iLevel == "ENDING") {
				lEnding = new GameObject("Scene");
				lEnding.SetActive(false);
				// setId 2 picks the third ENDINGS entry, StaffRoll, which is the sprite name
				// asserted after the ENDING load.
				imageView(child(lEnding, "StaffRoll"), ImageSetView.FilePath.ENDING).setId = 2;
				lEnding.SetActive(true);
			}
		};
		title();
		Assert.True(EngineHost.RunUntil(() => mLoader.loadCompleteFlg, 10));
		toMain(lMain);
		GameObject lView = lMain.viewerManager.mainViewer.getCurrentView().gameObject;
		Assert.True(EngineHost.RunUntil(() => sprite(lView) != null, 5));
		Assert.Equal("Wall_1", sprite(lView));

		// The x is 100 right of the 640 × 1136 screen's centre (320, 568), matching the pickup's x
		// of 100.
		EngineHost.Tap(new Vector2(420, 568));
		Assert.True(EngineHost.RunUntil(() => lMain.itemSlot.GetComponentInChildren<ImageSetView>() != null, 5));
		GameObject lSlotIcon = lMain.itemSlot.GetComponentInChildren<ImageSetView>().gameObject;
		Assert.True(EngineHost.RunUntil(() => sprite(lSlotIcon) != null, 5));
		Assert.Equal("Key", sprite(lSlotIcon));

		Application.LoadLevel("ENDING");
		EngineHost.Run(0.1f);
		Assert.Equal("StaffRoll", sprite(lEnding));
	}

	[Fact]
	public void askedForImageJumpsTheQueue()
	{
		downloaded();
		roomImage("Nested");
		MainScene lMain = new MainScene();
		// The game starts on the nested view, so its image is asked for before the loader's queue
		// reaches it.
		lMain.startView = MainScene.NESTED;
		title();
		EngineHost.Frame();
		toMain(lMain);
		GameObject lView = lMain.viewerManager.mainViewer.getCurrentView().gameObject;
		Assert.True(EngineHost.RunUntil(() => sprite(lView) != null, 5));
		Assert.Equal("Nested", sprite(lView));
		// Right after the nested image arrives, the DETAIL room slot and the first item slot are
		// still empty, so the requested image went ahead of them.
		Assert.Null(mLoader.RoomImage[MainScene.DETAIL - 1]);
		Assert.Null(mLoader.ItemImage[0]);

		// The rest of the queue goes on after it and skips the image already there.
		Assert.True(EngineHost.RunUntil(() => mLoader.loadCompleteFlg, 10));
		Assert.Equal(MainScene.defaultViews().Select(i => i.getStringID()), names(mLoader.RoomImage));
		Assert.Equal(MainScene.defaultItems().Select(i => i.getStringID()), names(mLoader.ItemImage));
	}

	[Fact]
	public void textureLoadFeedsTheLetterSprites()
	{
		downloaded();
		// A Texture2D bundle rather than a Sprite one, loaded separately below into
		// AlfabetTexture.
		bundle(mDataPath, "Texture/Alfabet", "Texture2D");
		MainScene lMain = new MainScene();
		lMain.gimmicks = () => new[] { MainScene.gimmick(1) };
		Gimmick_checkTapCount lCount = MainScene.addGimmick<Gimmick_checkTapCount>("Wall_1", "Letter", 1, Vector3.zero);
		lCount.mSpriteRenderer = lCount.gameObject.AddComponent<SpriteRenderer>();
		lCount.gameObject.AddComponent<alfabetSetImage>().mGimmickImage = lCount;
		// The start point 25 appears both as countNum and as the rect of the sprite first shown.
		lCount.GetComponent<alfabetSetImage>().startPoint = 25;
		title();
		Assert.True(EngineHost.RunUntil(() => mLoader.loadCompleteFlg, 10));
		mLoader.LoadStartImage(0, "Texture", "Alfabet");
		Assert.True(EngineHost.RunUntil(() => mLoader.AlfabetTexture != null, 5));
		Assert.Equal("Alfabet", mLoader.AlfabetTexture.name);

		toMain(lMain);
		Gimmick_checkTapCount lShown = Object.FindObjectOfType<Gimmick_checkTapCount>();
		// Twenty-six letter sprites are cut from the one texture, 95 × 170 each. The shown sprite
		// has the rect of number 25, the start point.
		Assert.Equal(26, lShown.mSpriteNumber.Length);
		Assert.Same(mLoader.AlfabetTexture, lShown.mSpriteRenderer.sprite.texture);
		Assert.Equal(new Rect(380, 0, 95, 170), lShown.mSpriteRenderer.sprite.rect);
		Assert.Equal(new Rect(95, 340, 95, 170), lShown.mSpriteNumber[8].rect);
		Assert.Equal(25, lShown.countNum);
	}
}
