/*
 * Keeps an open/close gimmick in step with one other gimmick: it opens when the gimmick with
 * checkGimmickID is finished and closes otherwise. The state is set on Awake, refreshed when that
 * gimmick reports an update, and refreshed on each button press, which plays lockSE if it is still
 * closed.
 */
using UnityEngine;

/// <summary>
/// 他のギミックが終了状態になっていたら開く／閉じるギミック
/// </summary>
public class Gimmick_OpenClose_CheckGimmick : Gimmick_OpenClose
{
	public int checkGimmickID;                          //チェックするギミックのID

	public SEList lockSE;                               //ロックされている時のSE

	protected override void Awake ()
	{
				base.Awake ();
				updateStatus ();
	}


	/// <summary>
	/// ギミックが終了した時の処理
	/// </summary>
	/// <param name="iFinishedGimmick">終了したギミック</param>
	public override void onOtherGimmickUpdate ( Gimmick iFinishedGimmick )
	{
				base.onOtherGimmickUpdate ( iFinishedGimmick );
				// Updates from any other gimmick ID are ignored.
				if (	checkGimmickID != iFinishedGimmick.getID () ) {
						return;
				}
	
				updateStatus ();
				return;
	}
	// ボタンを押した時の処理
	public override void OnButtonActionHandler ( TapBehaviour iTapBehaviour )
	{
				base.OnButtonActionHandler ( iTapBehaviour );
				updateStatus ();
				if (	!isOpen (	) ) {
					Debug.Log("hoho");
						playSE ( lockSE );
				}
				return;
	}

	/// <summary>
	/// 扉の開閉状態を更新
	/// </summary>
	private void updateStatus (	)
	{
				Gimmick lockGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance (	).GetGimmick ( checkGimmickID	);
				//ロックされているギミックが終了状態なら扉を開ける。
				if (	lockGimmick.isFinish ( 	) ) {
					
						open (	);
	
				} else {
	
						close (	);
				}

	}
}
