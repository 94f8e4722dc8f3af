/*
 * A logo screen that counts two seconds in bootUpdate, then terminates and loads
 * Scene.PROJECT_LOGO.
 */
using UnityEngine;

public class Menu_DalrimexLogo : BRTransitionMenu {
	
	// -- Logo表記の長さ
	private const float WAIT_TIME  = 2;

	// -- 経過時間のタイマー
	private float mWaitTimer;
	
	protected override void Awake() {
		base.Awake();
		mWaitTimer = 0;
	}
	
	// override 
	public override void bootUpdate() {
		// Counting stops after the limit, so terminate runs only once.
		if(mWaitTimer > WAIT_TIME){
			return;
		}
		mWaitTimer += Time.deltaTime;
		if(mWaitTimer > WAIT_TIME ){
			terminate();
		}
	}
	
	// override 
	public override void onTerminateFinish() {
		base.onTerminateFinish();
		Application.LoadLevel( Scene.PROJECT_LOGO.ToString() );
	}
}
