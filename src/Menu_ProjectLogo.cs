/*
 * Adds frame time in bootUpdate and loads the title scene once more than two seconds have passed;
 * later calls return early.
 */
using UnityEngine;

public class Menu_ProjectLogo : BRTransitionMenu
{

	private const float WAIT_TIME = 2.00f;
	
	private float mWaitTimer;

	protected override void Awake ()
	{
		base.Awake ();
		mWaitTimer = 0.0f;
	}
	
	public override void bootUpdate ()
	{
		if (mWaitTimer > WAIT_TIME) {
			return;
		}
		mWaitTimer += Time.deltaTime;
		if (mWaitTimer > WAIT_TIME) {
			Application.LoadLevel (Scene.TITLE.ToString ());
		}		
	}
	
}
