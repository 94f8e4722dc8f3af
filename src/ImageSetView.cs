/*
 * Fills mSpriteRenderer from the LoadImage cache with an item, room or ending picture, chosen by
 * mFilePath. Start picks the index and runs setLoad. setLoad waits a frame, asks LoadImage to add
 * the image if its slot is empty, and for items and rooms polls each frame until the slot is
 * filled. The GIMMICK case does nothing.
 */
using UnityEngine;
using System.Collections;

//部屋やアイテムの画像を設定するソース

public class ImageSetView : MonoBehaviour
{
		public enum FilePath
		{
				ITEM=0,
				ROOM=1,
				GIMMICK=2,
				ENDING=3,
		}
		
		public ViewController mView;		//ルームを設定
		public SpriteRenderer mSpriteRenderer;
		public GimmickController_Base mGimmick;
		public UI_ItemIcon mItem;
	
		public ImageSetView.FilePath mFilePath;		//画像の取得位置を指定

		public int setId;

		void Start ()
		{
				int id = setId;

		

				if(mSpriteRenderer != null){
						switch (mFilePath) {
						case FilePath.ITEM:
										if(id == 0){
												id = mItem.GetItem().getID()-1;
										}
										// Items map to slot ID minus one, e.g. item 3 uses slot 2,
										// unless setId is non-zero, in which case setLoad uses
										// setId.
										StartCoroutine (setLoad(mItem.GetItem().getID()-1));
										break;
						case FilePath.ROOM:
										if(id == 0){
												id = mView.getID()-1;
										}
										StartCoroutine (setLoad(mView.getID()-1));
										break;
						case FilePath.GIMMICK:
										break;
						case FilePath.ENDING:
							
							StartCoroutine (setLoad(setId));
							break;
						default:
										break;
						}
				}
		}

		//画像の読み込み処理
		private IEnumerator setLoad(int id){
			int selectId = setId;
			// A non-zero setId always overrides the index passed in.
			if (selectId == 0) {
				selectId = id;			
			}
				
		yield return null;
		switch (mFilePath) {
		case FilePath.ITEM:
			if (SingletonMonoBehaviour<LoadImage>.GetInstance ().ItemImage [selectId] == null) {
				SingletonMonoBehaviour<LoadImage>.GetInstance ().AdPrefer ("Item",mItem.GetItem ().getStringID (), selectId);
							}
						while (SingletonMonoBehaviour<LoadImage>.GetInstance().ItemImage [selectId] == null) {
							Debug.Log("nonImage");
								yield return null;
						}
						mSpriteRenderer.sprite = SingletonMonoBehaviour<LoadImage>.GetInstance().ItemImage [selectId];
						break;
		case FilePath.ROOM:
			if (SingletonMonoBehaviour<LoadImage>.GetInstance().RoomImage [selectId] == null) {
				SingletonMonoBehaviour<LoadImage>.GetInstance().AdPrefer ("Room",mView.getView().getStringID(),selectId);
							}
				while (SingletonMonoBehaviour<LoadImage>.GetInstance().RoomImage [selectId] == null) {
				Debug.Log("nonImage");
								yield return null;
						}
						mSpriteRenderer.sprite = SingletonMonoBehaviour<LoadImage>.GetInstance().RoomImage [selectId];
						
						break;
		case FilePath.ENDING:
			// Unlike items and rooms, ending images are not waited for, so the sprite is read from
			// the slot straight after the request.
			if (SingletonMonoBehaviour<LoadImage>.GetInstance().GameEnding [selectId] == null){
				SingletonMonoBehaviour<LoadImage>.GetInstance().AdPrefer ("GameEnding",SingletonMonoBehaviour<LoadImage>.GetInstance().EndingFileName [selectId],selectId);
			}
			mSpriteRenderer.sprite = SingletonMonoBehaviour<LoadImage>.GetInstance().GameEnding [selectId];
			break;
		default:
				break;
		}
	}
}
