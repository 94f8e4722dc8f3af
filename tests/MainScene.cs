using System;
using UnityEngine;

/// <summary>
/// The MAIN scene as the scene file holds it (camera, viewers, data, item bar and window menus, Scene_Main), and the
/// prefabs it loads filled as their inspectors would. Build() makes fresh scene objects, so a test can hand it to
/// EngineHost.OnLoadLevel and come back to MAIN.
/// </summary>
public class MainScene
{
	public const int WALL_1 = 1, WALL_2 = 2, WALL_3 = 3, WALL_4 = 4, DETAIL = 5, NESTED = 6, SUB = 7;

	/// <summary>The scene's data; a function so that every load gets fresh objects, as a scene load does.</summary>
	public Func<View[]> views = defaultViews;
	public Func<Item[]> items = defaultItems;
	public Func<Gimmick[]> gimmicks = () => new Gimmick[0];
	public int slotNum = 6;
	public int startView = WALL_1;
	/// <summary>The names and tags whose quick presses TouchViewController counts.</summary>
	public string[] checkObj = new string[0];

	public ViewerManager viewerManager;
	public Menu_ItemSlot itemSlot;
	public GameObject root;

	public MainScene()
	{
		fillItemSlot();
		fillWindows();
	}

	/// <summary>
	/// Four walls in a ring, a detail of wall 1, a detail inside it, and a sub view.
	/// </summary>
	public static View[] defaultViews()
	{
		return new View[] {
			view(WALL_1, "Wall_1", WALL_4, WALL_2, false), view(WALL_2, "Wall_2", WALL_1, WALL_3, false),
			view(WALL_3, "Wall_3", WALL_2, WALL_4, false), view(WALL_4, "Wall_4", WALL_3, WALL_1, false),
			view(DETAIL, "Detail", 0, 0, true), view(NESTED, "Nested", 0, 0, true), view(SUB, "Sub", 0, 0, true),
		};
	}

	public static View view(int iID, string iStringID, int iLeft, int iRight, bool iFlickPrev)
	{
		View lView = new View();
		lView.ID = iID;
		lView.StringID = iStringID;
		lView.LeftViewID = iLeft;
		lView.RightViewID = iRight;
		lView.FlickPrev = iFlickPrev;
		return lView;
	}

	/// <summary>
	/// The items the game's code names, one use each; ID 11 is the one game over gives back.
	/// </summary>
	public static Item[] defaultItems()
	{
		string[] lIDs = { "Wrap", "Wrap_set", "Clener", "Clener_wrap", "Panel_Red", "Panel_Yellow", "Panel_Blue",
			"Panel_Green", "Panel_Orange", "Panel_Purple", "Key", "TVController", "PhotoFrame" };
		Item[] lItems = new Item[lIDs.Length];
		for (int i = 0; i < lIDs.Length; i++) {
			lItems[i] = new Item();
			lItems[i].ID = i + 1;
			lItems[i].StringID = lIDs[i];
			lItems[i].Comment = "About " + lIDs[i];
			lItems[i].MaxUseCount = 1;
		}
		return lItems;
	}

	public static Gimmick gimmick(int iID)
	{
		Gimmick lGimmick = new Gimmick();
		lGimmick.ID = iID;
		lGimmick.Name = "Gimmick_" + iID;
		return lGimmick;
	}

	/// <summary>
	/// The prefab of a view, to put gimmicks in before the view is shown.
	/// </summary>
	public static GameObject viewPrefab(string iStringID)
	{
		return Resources.Load<ViewController>("Views/View_" + iStringID).gameObject;
	}

	/// <summary>
	/// A gimmick in a view prefab: its controller with a tappable collider on the same object.
	/// </summary>
	public static T addGimmick<T>(string iViewStringID, string iName, int iID, Vector3 iPosition) where T : GimmickController_Base
	{
		GameObject lObject = child(viewPrefab(iViewStringID), iName, iPosition);
		T lGimmick = lObject.AddComponent<T>();
		lGimmick.id = iID;
		tappable<TapBehaviour>(lObject);
		return lGimmick;
	}

	/// <summary>
	/// Makes an object tappable: a 100 x 100 box collider and the tap component.
	/// </summary>
	public static T tappable<T>(GameObject iObject) where T : TapBehaviour
	{
		BoxCollider lCollider = iObject.AddComponent<BoxCollider>();
		lCollider.size = new Vector3(100, 100, 1);
		return iObject.AddComponent<T>();
	}

	public static GameObject child(GameObject iParent, string iName, Vector3 iLocalPosition)
	{
		GameObject lObject = new GameObject(iName);
		lObject.transform.parent = iParent.transform;
		lObject.transform.localPosition = iLocalPosition;
		return lObject;
	}

	/// <summary>
	/// Builds the scene objects and lets them wake, as loading MAIN does.
	/// </summary>
	public MainScene build()
	{
		root = GameTest.scene(fill);
		EngineHost.Frame();
		return this;
	}

	private void fill(GameObject iRoot)
	{
		TouchViewController lTouchView = new GameObject("TouchViewController").AddComponent<TouchViewController>(); // a root: it keeps itself across loads
		lTouchView.rotateCount = 5;
		lTouchView.rotateTime = 1;
		lTouchView.checkObj = checkObj;

		child(iRoot, "Views", Vector3.zero).AddComponent<Views>().List = views();
		child(iRoot, "Items", Vector3.zero).AddComponent<Items>().List = items();
		child(iRoot, "Gimmicks", Vector3.zero).AddComponent<Gimmicks>().List = gimmicks();

		GameObject lSlots = child(iRoot, "Menu_ItemSlot", new Vector3(-250, -500, -100));
		itemSlot = lSlots.AddComponent<Menu_ItemSlot>();
		itemSlot.slotNum = slotNum;
		itemSlot.itemSlotsRoot = child(lSlots, "Slots", Vector3.zero).transform;
		itemSlot.selectFrame = child(lSlots, "SelectFrame", Vector3.zero).transform;
		child(iRoot, "Menu_ItemWindow", Vector3.zero).AddComponent<Menu_ItemWindow>();

		GameObject lManager = child(iRoot, "ViewerManager", Vector3.zero);
		viewerManager = lManager.AddComponent<ViewerManager>();
		viewerManager.guide_SwipeDown = child(lManager, "Guide_SwipeDown", new Vector3(0, -380, -50));
		tappable<BR_Button>(viewerManager.guide_SwipeDown).handler = lManager;
		SubViewer lSub = child(lManager, "SubViewer", new Vector3(0, 0, -50)).AddComponent<SubViewer>();
		lSub.blind = child(lSub.gameObject, "Blind", Vector3.zero);
		viewerManager.subViewer = lSub;
		MainViewer lMain = child(lManager, "MainViewer", Vector3.zero).AddComponent<MainViewer>();
		lMain.startView = startView;
		viewerManager.mainViewer = lMain;

		child(iRoot, "Scene_Main", Vector3.zero).AddComponent<Scene_Main>();
	}

	/// <summary>
	/// Taps the screen where the object is seen through the main camera.
	/// </summary>
	public static void tap(GameObject iObject)
	{
		EngineHost.Tap(screen(iObject));
	}

	/// <summary>
	/// Flicks from the screen centre by the given distance within a fraction of a second.
	/// </summary>
	public static void flick(float iX, float iY)
	{
		Vector2 lFrom = new Vector2(Screen.width / 2, Screen.height / 2);
		EngineHost.Flick(lFrom, lFrom + new Vector2(iX, iY));
	}

	public static Vector2 screen(GameObject iObject)
	{
		Vector3 lScreen = Camera.main.WorldToScreenPoint(iObject.transform.position);
		return new Vector2(lScreen.x, lScreen.y);
	}

	/// <summary>
	/// The view shown by the main viewer, by its string ID.
	/// </summary>
	public string currentView()
	{
		return viewerManager.getFrontViewer().getCurrentView().getView().getStringID();
	}

	/// <summary>
	/// The item slot prefab: the slot with its icon locator, its used blind and the tappable Icon button.
	/// </summary>
	private static void fillItemSlot()
	{
		ItemSlot lSlot = Resources.Load<ItemSlot>("UIs/ItemSlot");
		lSlot.iconLocator = child(lSlot.gameObject, "IconLocator", Vector3.zero).transform;
		lSlot.usedBlind = child(lSlot.gameObject, "UsedBlind", Vector3.zero).AddComponent<SpriteRenderer>();
		tappable<BRMenuButton>(child(lSlot.gameObject, "Icon", Vector3.zero));
	}

	/// <summary>
	/// The window prefabs and one icon and window UI per item string ID used here.
	/// </summary>
	private static void fillWindows()
	{
		ItemTextWindow lWindow = Resources.Load<ItemTextWindow>("UIs/ItemTextWindow");
		lWindow.textWindowLocator = child(lWindow.gameObject, "TextLocator", new Vector3(0, -200, 0)).transform;
		lWindow.itemWindowLocator = child(lWindow.gameObject, "ItemLocator", new Vector3(0, 100, 0)).transform;
		ItemWindow lItemWindow = Resources.Load<ItemWindow>("UIs/ItemWindow");
		lItemWindow.dialogUILocator = child(lItemWindow.gameObject, "DialogUI", Vector3.zero).transform;
		TextWindow lTextWindow = Resources.Load<TextWindow>("UIs/TextWindow");
		GameObject lText = child(lTextWindow.gameObject, "TextBox", Vector3.zero);
		lText.AddComponent<TextMesh>();
		lTextWindow.textBox = lText.AddComponent<TextBox>();
		foreach (Item lItem in defaultItems()) {
			GameObject lUI = Resources.Load<UI_ItemIcon>("Items/WindowUIs/" + lItem.getStringID()).gameObject;
			lUI.AddComponent<MenuButtonGroup>();
			tappable<TapBehaviour>(lUI);
		}
	}
}
