/// <summary>
/// TAPすると他のギミックが終了状態なら開閉するギミック
/// </summary>
public class Gimmick_TappedOpenClose_CheckGimmick : Gimmick_TappedOpenClose
{
	public int checkGimmickID;							//条件となるギミックのID

	public SEList lockSE;								// ロックされている時のSE

	//TAPされた時の処理
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
			// ロックされていたら
			if ( !isUnlocked () ) {
					playSE ( lockSE );
			}else{
					// Only when unlocked does the tap reach the base toggle; locked taps just play
					// lockSE.
					base.Tapped ( iTapBehaviour );
			}
	}

	/// <summary>
	/// 他のギミックの初期化直後に呼ばれる処理
	/// gimmickのIDを渡して、そのギミックの条件に進む
	/// </summary>
	/// <param name="iFinishedGimmick">呼ばれたギミック</param>
	public override void onOtherGimmickUpdate ( Gimmick iFinishedGimmick )
	{
			base.onOtherGimmickUpdate ( iFinishedGimmick );
			// Reacts only to updates of checkGimmickID, opening or closing to match its finished
			// state.
			if (	checkGimmickID != iFinishedGimmick.getID () ) {
					return;
			}

			bool isUnLocked = isUnlocked ();
			//trueならタップをできるように設定
			//falseならタップをできなく設定
			if ( isUnLocked ) {
					open ();
			}else{
					close ();
					}

		return;
	}
	/// <summary>
	/// 条件が終了状態になっているか
	/// trueなら扉を開けれくロック解除
	/// falseなら扉を開けれなく設定
	/// </summary>
	private bool isUnlocked ()
	{
		Gimmick lockGimmick = SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick ( checkGimmickID );
		// A missing gimmick counts as unlocked, so an unknown checkGimmickID never blocks the
		// door.
		if ( lockGimmick == null ) {
				return true;
		}

		if ( lockGimmick.isFinish () ) {
					return true;
			}

			return false;
	}

	protected override void Awake ()
	{
			base.Awake ();
			// Starts closed whatever the checked gimmick's state; it opens only on a tap or on a
			// later update from that gimmick.
			close ();
	}
}
