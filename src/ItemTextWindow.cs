/*
 * A dialog that pairs an optional item window with an optional text window. Each is instantiated
 * from Resources the first time it is needed and parented under its locator. open plays the open
 * sound and opens the base window at a fixed point. It then opens the item window, skipped for a
 * null item, and the text window, skipped for an empty string. Closing takes two steps: close asks
 * the members to close, and OnDialogFinish closes the base window and plays the close sound once
 * every loaded member is in the CLOSE state. Awake places the object under the Menu_ItemWindow
 * instance.
 */
using UnityEngine;

public class ItemTextWindow : UIWindow {
	
	private const float TRANSITION_TIME = 0.1f;

	// TextWindow : テキストウィンドウのオブジェクト
	public Transform textWindowLocator;

	// ItemWindow : アイテムウィンドウのオブジェクト
	public Transform itemWindowLocator;

	// TextWindow : テキストウィンドウのオブジェクト
	private TextWindow mTextWindow;
	
	// ItemWindow : アイテムウィンドウのオブジェクト
	private ItemWindow mItemWindow;

	private SoundManager mSoundManager;
	
	/// <summary>
	/// Awake and both open overloads share this point, 500 units along negative z.
	/// </summary>
	private readonly Vector3 mUI_RootLocator = Vector3.back * 500;

	public Item getItemWindowItem(){
		return mItemWindow.getDialogItem();
	}
	
	/// <summary>
	/// A member that was never loaded counts as openable, so with neither loaded this is true. open
	/// returns early while a loaded member is not openable.
	/// </summary>
	public bool isMembersOpenable(){
		return 
			(!mTextWindow || mTextWindow.isOpenable()) &&
			(!mItemWindow || mItemWindow.isOpenable());
	}

	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iMoveFrom, Item iItem ){
		open(iResumeObject, iReactionType, iMoveFrom, iItem, string.Empty);
	}
	
	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iMoveFrom, Item iItem, string iText ){
		if(!isMembersOpenable()){
			return;
		}
		mSoundManager.PlaySE(SEList.OPEN_WINDOW);
		//テキストをInstance
		base.open(iResumeObject, iReactionType, mUI_RootLocator);
		//Itemをロードする
		openItemWindow(iItem, iMoveFrom);
		//テキストを開いて true の場合は閉じる処理を行う
		openTextWindow(iText);
	}

	public void open(GameObject iResumeObject, ResponseType iReactionType, Vector3 iMoveFrom, Item iItem, string iText,float iTime ){
		if(!isMembersOpenable()){
			return;
		}
		mSoundManager.PlaySE(SEList.OPEN_WINDOW);
		//テキストをInstance
		base.open(iResumeObject, iReactionType, mUI_RootLocator,iTime);
		//Itemをロードする
		openItemWindow(iItem, iMoveFrom,iTime);
		//テキストを開いて true の場合は閉じる処理を行う
		openTextWindow(iText);
	}

	public override void close(){
		if(mTextWindow){
			mTextWindow.close();
		}
		if(mItemWindow){
			mItemWindow.close();
		}
	}
	
	protected override void Awake(){
		base.Awake();
		mSoundManager = SingletonMonoBehaviour<SoundManager>.GetInstance();
		// 強制的に Menu_ItemWindow の子供に設定する
		base.transform.position = mUI_RootLocator;
		base.transform.parent = Menu_ItemWindow.getInstamce().transform;
	}
	
	private void openItemWindow(Item iItem, Vector3 iMoveFrom){
		openItemWindow(iItem, iMoveFrom, TRANSITION_TIME);
	}
	
	private void openItemWindow(Item iItem, Vector3 iMoveFrom ,float iTime){
		if(iItem == null){
			return;
		}
		loadItemWindow();
		mItemWindow.open(
			base.gameObject,
			ResponseType.CLOSE,
			iMoveFrom,
			itemWindowLocator.position,
			iTime,
			iItem
		);
	}
	
	private void openTextWindow(string iText){
		// The check is against string.Empty, so a null text is not skipped here.
		if(iText == string.Empty){
			return;
		}
		loadTextWindow();
		mTextWindow.open(
			base.gameObject,
			ResponseType.NONE,
			textWindowLocator.position,
			iText
		);
	}

	private void loadItemWindow(){
		if(mItemWindow){
			return;
		}
		// The window is loaded only once; later opens reuse the same instance under the same
		// locator.
		ItemWindow mItemWindowResources = Resources.Load<ItemWindow>("UIs/ItemWindow");
		this.mItemWindow = Instantiate(mItemWindowResources) as ItemWindow;
		mItemWindow.transform.parent = this.itemWindowLocator;
		
		mItemWindowResources = null;
		Resources.UnloadAsset(mItemWindowResources);
	}

	private void loadTextWindow(){
		if(mTextWindow){
			return;
		}
		TextWindow mTextWindowResources = Resources.Load<TextWindow>("UIs/TextWindow");
		this.mTextWindow = Instantiate(mTextWindowResources) as TextWindow;
		mTextWindow.transform.parent = this.textWindowLocator;
		
		mTextWindowResources = null;
		Resources.UnloadAsset(mTextWindowResources);
	}
	
	private void OnDialogFinish(Reaction iResulet){
		if(mTextWindow){
			mTextWindow.close();
		}
		if(mItemWindow){
			mItemWindow.close();
		}
		// A member that is still closing keeps the base window open. A member that was never
		// loaded does not block closing.
		if((!mTextWindow || mTextWindow.isState(UIWindowState.CLOSE)) &&
		   (!mItemWindow || mItemWindow.isState(UIWindowState.CLOSE))
		){
			base.close();
			mSoundManager.PlaySE(SEList.CLOSE_WINDOW);
		}
	}
}
