/// <summary>
/// 選択アイテムを使用すると終了状態になるギミック
/// </summary>
public class Gimmick_UseItem : GimmickController_Base {

		public int useItemID;			// 使用するアイテムのID
		public string tappedComment;	// タップ時のコメント
		public string itemUseComment;	// アイテム使用時のコメント

		public SEList usedItemSE;		// タップ時のSE
		public SEList unUsedItemSE;		// アイテム未使用時のSE

		private Gimmick mGimmick;		// ギミック情報
		public bool isUseItemDelete = true;
		/// <summary>
		/// タップした時の処理
		/// 選択中のアイテムが条件のアイテムと一直していれば
		/// このギミックのオブジェクトを削除して、ギミックを終了状態にする
		/// </summary>
		public override void Tapped ( TapBehaviour iTapBehaviour )
		{
				base.Tapped( iTapBehaviour );
			
				GimmickManager gimmickManager = SingletonMonoBehaviour<GimmickManager>.GetInstance ( );
				// isUseItemDelete is passed through to isSelectedKeyItem; on a match the gimmick
				// is finished and this object is destroyed, otherwise tappedComment, if not empty,
				// is shown in a text window.
				if ( gimmickManager.isSelectedKeyItem ( useItemID, isUseItemDelete ) ) {
						playSE ( usedItemSE );
						mGimmick.setFinish ( true );
						Destroy ( gameObject );
				}else{
						//未使用SE
						playSE ( unUsedItemSE );
						//アイテムを使用しない時のコメント
						if( tappedComment != string.Empty){
							SingletonMonoBehaviour<UIWindowManager>.GetInstance ().openTextWindow ( gameObject, tappedComment );
						}
				}
		}

		//初期化
		protected override void Awake()
		{
				// Runs before base.Awake, so an already finished gimmick is destroyed without base
				// initialisation; mGimmick is also cached here for Tapped.
				mGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick(id);
				if (mGimmick.isFinish()) {
					Destroy(gameObject);
					return;
				}
			
				base.Awake ();
		}
}
