/*
 * Number padlock: on a full match of every dial against correctNumbers, lockCheck finishes this
 * gimmick, releases the TVController slot, plays the door sound and closes the sub view.
 */
using UnityEngine;

public class Gimmick_PadLockWithNumbers : GimmickController_Base
{
	public int[]			correctNumbers;			// 正解の番号
	public InputNumber[]	inputedNumbers;			// 入力された番号

	// ロックチェック
	public void lockCheck ( )
	{
		if ( checkAnswer ( ) ) {
			SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick( id ).setFinish(true);
			this.releaseItemslot("TVController");
			SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.OPEN_DOOR);
			SingletonMonoBehaviour<ViewerManager>.GetInstance().closeSubView();
		}
	}

	private bool checkAnswer ( )
	{
		// The loop is bounded by correctNumbers, so inputedNumbers needs at least as many entries.
		for ( int i=0; i<correctNumbers.Length; ++i) {
			if ( correctNumbers[ i ] != inputedNumbers[ i ].getNumber ( ) ) {
				return false;
			}
		}
		return true;
	}

}
