/*
 * Delayed finisher: once every gimmick listed in checkGimmickID is finished, it plays startSe,
 * waits checkTimer seconds, plays SE and marks its own gimmick finished. The check runs on Awake
 * and whenever a listed gimmick reports an update. checkFlg makes the timer start only once, and
 * OnDestroy marks the gimmick finished if the timer had started, so leaving early still completes
 * it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 移動変化タイマー
/// </summary>
public class Gimmick_WaitTimer : GimmickController_Base
{
	public int[]		checkGimmickID;		//ギミックID
	public float		checkTimer;			//タイマー
	public SEList		SE;
	public SEList		startSe;

	private bool checkFlg = false;
	
	//ギミックが修了したとき
	public override void onOtherGimmickUpdate( Gimmick iFinishedGimmick )
	{	
		base.onOtherGimmickUpdate ( iFinishedGimmick );
		//ギミックの判定
		for (int i = 0; i < checkGimmickID.Length; i++) {
			if(i == checkGimmickID.Length -1){
				if (checkGimmickID[i] != iFinishedGimmick.getID()){
					return;
				}
			}else{
				if (checkGimmickID[i] == iFinishedGimmick.getID()){
					break;
				}
			}
		}

		updateStatus ();
		
		return;
	}

	private void OnDestroy()
	{
		if (checkFlg) {
			SingletonMonoBehaviour<Gimmicks>.GetInstance ().GetGimmick(getID()).setFinish(true);
		}

		if (	(!mGimmickManager)	) {
			return;
		}
		mGimmickManager.removeRegister(this);
	}

	private void updateStatus ()
	{
		if (SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).isFinish() ) {
			return;		
		}

		Gimmick[] myGimmic = new Gimmick[checkGimmickID.Length];
		int count = 0;
		for (int i = 0; i < checkGimmickID.Length; i++) {
			myGimmic[i] = SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(checkGimmickID[i]);
			if (myGimmic[i] == null) {
				Destroy(gameObject);
				break;
			}
			if(myGimmic[i].isFinish()) {
				count ++;
			}
		}


		// The timer starts only when every checked gimmick is finished, and only once; checkFlg
		// records that it started.
		if (count == checkGimmickID.Length && !checkFlg) {
			checkFlg = true;
			StartCoroutine(checkWaitDestroy());
		}
	}
	
	protected override void Awake ()
	{	
		base.Awake ();
		updateStatus ();
	}

	private IEnumerator checkWaitDestroy()
	{
		playSE(startSe);
		yield return new WaitForSeconds(checkTimer);
		playSE(SE);
		SingletonMonoBehaviour<Gimmicks>.GetInstance().GetGimmick(getID()).setFinish(true);
	}
}
