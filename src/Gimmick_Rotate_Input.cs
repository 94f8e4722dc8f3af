/*
 * Dial that turns clockwise by rotateValue degrees per tap and marks its gimmick finished when the
 * tap count equals CheckTapCount. Taps are ignored once every gimmick in pareGimmickId is
 * finished. Until the gimmick numbered CompGimmickNumber is finished, Awake and every non-matching
 * tap clear this gimmick's finished flag.
 */
using UnityEngine;

/// <summary>
/// タップしたら時計回りに回転するギミック
/// 指定した回数だけタップされるとfinish
/// </summary>
public class Gimmick_Rotate_Input : GimmickController_Base
{
		public bool subView;					// サブビュー未制作時にチェック
		public SEList changeViewSE; 		// SEデータ
		public float rotateValue;			// 回転させる角度
	
		public int CheckTapCount;			// exp 10 この数だけタップされたら終了

		//タップカウントの初期値
		//タップカウントが 360/rotateValueより大きくならないように調整
		public int tapCount;				// タップされた回数
		//一回目のギミックで使用
		public int[] pareGimmickId;
	public int CompGimmickNumber;
		public GimmickController_Base compGimmickManager;
	public GimmickController_Base[] pareGimmickController;

	// 初期化
	protected override void Awake ()
	{
			base.Awake ();
		Gimmick myGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (getID ());

		if (!SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (CompGimmickNumber).isFinish ()) {
						myGimmick.setFinish (false);
				}
	}


	/// <summary>
	/// タップした時の処理
	/// </summary>
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
			bool GimmickNumCheck = true;
			for (int i = 0; i < pareGimmickId.Length; i++) {
					if (!SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (pareGimmickId [i]).isFinish ()) {
							GimmickNumCheck = false;
							break;		
					}
			}
			// An empty pareGimmickId leaves the flag true, so every tap is ignored.
			if (GimmickNumCheck) {
					return;		
			}
			base.Tapped(iTapBehaviour);
		
		playSE ( changeViewSE );
		rotateGimmic ();
	}

	// 回転させる処理
	private void rotateGimmic ( )
	{
			tapCount ++;

			//タップカウントの数値がリセット条件を超えたら初期化
			if (360 / rotateValue <= tapCount) {
					tapCount = 0;
			}

			//指定したカウント時に、終わりにする
			if (tapCount == CheckTapCount) {
				Gimmick myGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (getID ());
				myGimmick.setFinish (true);
			} else {
				Gimmick myGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (getID ());

				if (!SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick (CompGimmickNumber).isFinish ()) {
					myGimmick.setFinish (false);
				}


				}

			// A negative Z angle turns clockwise; the rotation is recomputed from tapCount, not
			// added to.
			this.gameObject.transform.localRotation = Quaternion.Euler ( 0, 0, -tapCount*rotateValue);

	}
}
