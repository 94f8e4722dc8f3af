/*
 * Ten-switch password lock: each tapped Switch toggles, then the whole panel is checked. On Awake,
 * setupLockNumbers builds one record per digit 0–9 saying whether that digit appears in
 * correctNumbers. checkAnswer requires each digit's switch under the Numbers child to be on
 * exactly when the digit is correct, so order does not matter and any extra switch left on fails
 * the check. On success the gimmick is marked finished and three item slots are released.
 */
using UnityEngine;

/// <summary>
/// パスワード入力を行うギミック
/// </summary>
public class Gimmick_PadlockWithPassword : GimmickController_Base
{
	/// <summary>
	/// Child names are zero-padded to three digits, e.g. digit 4 becomes Number_004.
	/// </summary>
	const string CORRECT_NUMBER_NAME_FORMAT = "Number_{0:000}"; // 正解のナンバーリソースの正規表現

	public int[] correctNumbers;
	private LockNumber[] mLockNumbers;
	
	/// <summary>
	/// TAP時の処理
	/// </summary>
	public override void OnButtonActionHandler ( TapBehaviour iTapBehaviour )
	{
			Switch aSwitch = iTapBehaviour.GetComponent<Switch> ();
			// Taps on objects without a Switch component are ignored.
			if ( !aSwitch ) {
					return;
			}
			aSwitch.reverseSwitch ();
			lockCheck ();
	}
		

	/// <summary>
	/// 答え合わせ
	/// </summary>
	void lockCheck ( )
	{
			if ( checkAnswer ( ) ) {
			SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick( id ).setFinish(true);

			this.releaseItemslot("PhotoParts_Right");
			this.releaseItemslot("PhotoParts_Left");
			this.releaseItemslot("PhotoFrame");
		}
	}

		
	// 初期化
	protected override void Awake ( )
	{
		base.Awake ();
			setupLockNumbers ( );
	}
	
		
	/// <summary>
	/// 答え合わせ
	/// </summary>
	/// <returns>正解ならtrue</returns>
	private bool checkAnswer ( )
	{
			foreach ( LockNumber number in mLockNumbers ) {
				string path = string.Format ( CORRECT_NUMBER_NAME_FORMAT, number.number );
			Transform numbers = transform.Find ( "Numbers" );
			Switch aSwitch = numbers.FindChild ( path ).GetComponent<Switch> ();
				if ( number.correct != aSwitch.isSwitch ( ) ) {
					return false;
				}
		}
		return true;
	}
	
		
		/// <summary>
		/// 各数字ごとの正誤データを作る
		/// </summary>
		private void setupLockNumbers ( )
		{
				// Fixed at 10 entries, one per digit 0–9; duplicates in correctNumbers have no
				// extra effect.
				mLockNumbers = new LockNumber[ 10 ];
				for ( int i = 0; i < mLockNumbers.Length; ++i )
				{
						LockNumber newNumber = new LockNumber ( );
						newNumber.number = i;
						newNumber.correct = isCorrectNumber(i);
						mLockNumbers[ i ] = newNumber;
				}
		}

		/// <summary>
		/// 数字が正解かチェック
		/// </summary>
		/// <returns>正解ならtrue</returns>
		private bool isCorrectNumber ( int iNumber )
		{
			foreach ( int correctNumber in correctNumbers ) {
				if ( correctNumber == iNumber ) {
					return true;
					}		
				}
			return false;
		}

		[System.Serializable]
		private class LockNumber
		{
				public int number;
				public bool correct;
		}
}
