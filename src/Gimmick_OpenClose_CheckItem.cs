/// <summary>
/// 特定のアイテムが使用されていたら開閉するか確認
/// </summary>
public class Gimmick_OpenClose_CheckItem : Gimmick_OpenClose
{
	/// <summary>
	/// ID of the item looked up in the Items singleton; this class opens when that item has been
	/// used.
	/// </summary>
	public int  checkItemID;
	// Use this for initialization
	protected override void Awake ()
	{
			base.Awake ();
			updateStatus ();
	}

	/// <summary>
	/// Virtual and called from Awake, so the override in Gimmick_OpenClose_UseItem also runs at
	/// startup.
	/// </summary>
	protected virtual void updateStatus ( )
	{
		Item lockItem = SingletonMonoBehaviour<Items>.GetInstance (	).GetItem ( checkItemID	);
		if (	lockItem.isUsed ( 	) ) {

			open (	);

		} else {

			close (	);
		}
	}
}

/// <summary>
/// 特定のアイテムを選択して使用する開閉ギミック
/// </summary>
public class Gimmick_OpenClose_UseItem : Gimmick_OpenClose_CheckItem
{	
	public SEList useSE;
	public SEList unUsedSE;
	// TAP時の処理
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
			base.Tapped ( iTapBehaviour );
			if (	(!mGimmickManager) ) {
					mGimmickManager = SingletonMonoBehaviour<GimmickManager>.GetInstance (	);
			}
			
			// On a match this gimmick is marked finished in the Gimmicks store, and updateStatus
			// then reads that flag back and opens.
			if (	mGimmickManager.isSelectedKeyItem ( checkItemID, true ) ) {

					Gimmick myGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance (	).GetGimmick ( getID (	) );
					myGimmick.setFinish ( true );

					updateStatus ();

					playOpenSE (	);
					playSE (useSE);

			} else {
				
					playSE (unUsedSE);
			}

	}

	/// <summary>
	/// Ignores checkItemID and opens only when this gimmick's own finished flag is set.
	/// </summary>
	protected override void updateStatus ( )
	{
			Gimmick mygimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance (	).GetGimmick ( getID (	) );
			if (	mygimmick.isFinish ( 	) ) {
					
					open (	);
					
			} else {
					
					close (	);
			}
	}
}
