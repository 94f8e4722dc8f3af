/*
 * Counter shown as a sprite, driven by two other gimmicks acting as up and down buttons. When the
 * up or down gimmick reports itself finished, countNum steps by one, wrapping across
 * mSpriteNumber's range, and the button's flag is cleared. This gimmick is then finished exactly
 * when countNum equals checkCountNum. Counting stops once every gimmick in pareGimmickId is
 * finished; Awake clears this gimmick's flag unless that holds.
 */
using UnityEngine;
	/// <summary>
	/// 個数カウントギミック
	/// up gimmickがタップされた場合数値+1
	/// down gimmickがタップされた場合数値-1
	/// gimmickのスプライトを指定
	/// checkcountnumに数値を設定し、exp 7 を設置し、spriteNumberリストの
	/// 数値に応じてspriteの画像を変更
	/// 数値が指定した回数を満たしていたら終了状態
	/// </summary>
public class Gimmick_checkTapCount : GimmickController_Base {

		//数字の画像
		public Sprite[] mSpriteNumber;

		//すべて終了状態になるとカウントを受け付けなくなるギミックのID
		public int[] pareGimmickId;									

		//upを押した時に終了とするID
		public int upGimmickId;											
	
		//downを押した時に終了とするID
		public int downGimmickId;										
		public int countNum;											

		//終了にするジャッジのする数
		public int checkCountNum;										
		public Texture2D mTexture;										
		public SpriteRenderer mSpriteRenderer;

	//初期化処理
	protected override void Awake()
	{
			base.Awake ();
			int myGimmickNum = 0;
			for (int i = 0; i < pareGimmickId.Length; i++) {
					if (SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(pareGimmickId[i]).isFinish()) {
							myGimmickNum++;			
					}
			}
			if (myGimmickNum == pareGimmickId.Length) {
					return;
			}
			SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (getID ()).setFinish (false);
	}
		
		//他のギミックが終わった時の処理
		//ギミックの設定は3つ指定する。自分・プラス・マイナスのギミックでそれぞれ設置
		public override void onOtherGimmickUpdate ( Gimmick iFinishedGimmick )
		{
				// Before anything else, this finishes the gimmick again if the count already
				// matches, even when counting has stopped.
				if(countNum == checkCountNum){
					if(!SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).isFinish()){
						SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).setFinish(true);
					}
				}

				int myGimmickNum = 0;
				for (int i = 0; i < pareGimmickId.Length; i++) {
						if (SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(pareGimmickId[i]).isFinish()) {
								myGimmickNum++;			
						}
				}
				if (myGimmickNum == pareGimmickId.Length) {
						return;
				}
				if	(	!iFinishedGimmick.isFinish () ) {
						return;
				}

				if ( upGimmickId == iFinishedGimmick.getID () ) {
						// Up wraps to 0 past the last sprite: with 10 sprites, 9 steps to 0; down
						// from 0 goes to 9.
						if( ++ countNum > mSpriteNumber.Length -1){
								countNum = 0;
						}
				} else if ( downGimmickId == iFinishedGimmick.getID () ) {
						if ( -- countNum < 0 )
						{
							countNum = mSpriteNumber.Length - 1;
						}
				} else{
						return;
				}

				// Resetting the button's flag lets the next press finish it again.
				iFinishedGimmick.setFinish (false);

				if(countNum == checkCountNum) {
					SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).setFinish(true);
				}else{
					SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).setFinish(false);
				}

				
				mSpriteRenderer.sprite = mSpriteNumber[countNum];
		}
	}
