/*
 * Ending sequence driven by a state machine. BEGAN loads the door-opening animation and waits half
 * a second, and WHITE_FADE_OUT waits for the transition manager to go idle. DOOR_OPEN plays the
 * door animation with the clear music and escape sound. MAIN fades out, hides that door, shows the
 * end-door UI with the banner, and finally creates the ending menu. States reach the scene through
 * GetThis and share the door through getOpenDoor, so BEGAN's loadOpenDoor must run before the
 * later states use it.
 */
using UnityEngine;
using BR;

public class Scene_Ending : SingletonMonoBehaviour<Scene_Ending>
{
	[System.Serializable]
	class Scene_EndingFSM : BR_FSM<EndingState, Scene_Ending> { }

	private EndingState mState;
	private Scene_EndingFSM mFSM;

	//マスクドア
	private Animation mOpenDoor;

	public void changeState(EndingState iState)
	{
		this.mFSM.ChangeState(iState);
	}

	public bool isState(EndingState iState)
	{
		return (this.mFSM.GetID() == iState);
	}

	public Animation getOpenDoor()
	{
		return this.mOpenDoor;
	}

	public void loadOpenDoor()
	{
		// The door is instantiated from UIs/OpenDoor; the later states play and hide this
		// instance.
		Animation objectResource = Resources.Load<Animation>("UIs/OpenDoor");
		this.mOpenDoor = Instantiate(objectResource) as Animation;
		objectResource = null;
		Resources.UnloadAsset(objectResource);
	}

	public void fadeInClearTime()
	{
	}

	protected override void Initialize()
	{
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewHide();
		// The state machine must be built before changeState, which goes straight to mFSM.
		this.setupFSM();
		this.changeState(EndingState.BEGAN);

		AnalyticsWrapper.analyticsTrackView("ENDING");
	}

	private void setupFSM()
	{
		// Init returns the base machine type, so the result is cast back to the nested subclass.
		this.mFSM = new Scene_EndingFSM().Init(this) as Scene_EndingFSM;

		this.mFSM.AddState(EndingState.BEGAN, new SceneEnding_BEGAN());
		this.mFSM.AddState(EndingState.WHITE_FADE_OUT, new SceneEnding_WHITE_FADE_OUT());
		this.mFSM.AddState(EndingState.DOOR_OPEN, new SceneEnding_DOOR_OPEN());
		this.mFSM.AddState(EndingState.MAIN, new SceneEnding_MAIN());
	}

	new void Update()
	{
		// Ticks the current state once per frame.
		this.mFSM.Update();
	}


}

[System.Serializable]
public class SceneEnding_Core : BR_FSMState<EndingState, Scene_Ending> 
{
	protected new Scene_Ending GetThis()
	{
		// Returns the owning scene typed as Scene_Ending for the states below.
		return base.GetThis();
	}
}

[System.Serializable]
public class SceneEnding_BEGAN : SceneEnding_Core
{
	/// <summary>
	/// Seconds spent in BEGAN; the timer is reset on Enter, so entering again restarts the wait.
	/// </summary>
	private const float WAIT_TIME = 0.5f;
	private Scene_Ending mThis;
	private float mTimer;

	public override void Enter()
	{
		this.mThis = GetThis();
		this.mThis.loadOpenDoor();

		this.mTimer = 0;
	}

	public override void Update()
	{
		this.mTimer += Time.deltaTime;
		if (this.mTimer > WAIT_TIME)
		{
			this.mThis.changeState(EndingState.WHITE_FADE_OUT);
		}

	}
}

[System.Serializable]
public class SceneEnding_WHITE_FADE_OUT : SceneEnding_Core
{
	private TransitionManager mTransitionManager;

	public override void Enter()
	{
		this.mScene_Ending = GetThis();
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
	}

	public override void Update()
	{
		// Any running transition must finish before the door opens.
		if (this.mTransitionManager.isState(TransitionState.IDLE))
		{
			this.mScene_Ending.changeState(EndingState.DOOR_OPEN);
		}
	}

	private Scene_Ending mScene_Ending;
}

[System.Serializable]
public class SceneEnding_DOOR_OPEN : SceneEnding_Core 
{
	private Scene_Ending mScene_Ending;
	private Animation mOpenDoor;
	private TransitionManager mTransitionManager;
	private bool mNextFlag;


	public override void Enter()
	{
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
		this.mScene_Ending = GetThis();
		this.mOpenDoor = this.mScene_Ending.getOpenDoor();
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlayBGM(BGMList.CLEAR, 1f, 3.0f);

		//ドア開く
		this.mOpenDoor.Play("OpenDoor");
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.ESCAPE);

		this.mNextFlag = false;
	}

	
	public override void Update()
	{
		// Moves to MAIN only after the door animation has stopped and the transition manager
		// reports IDLE while not fading in.
		if (this.mOpenDoor.isPlaying == false)
		{

			if (this.mTransitionManager.isState(TransitionState.IN) == false)
			{
				if (this.mTransitionManager.isState(TransitionState.IDLE) == true)
				{
					this.mScene_Ending.changeState(EndingState.MAIN);
				}
			}
		}
	}
	public override void Exit()
	{
	}

}

/// <summary>
/// エンディング状態
/// </summary>
[System.Serializable]
public class SceneEnding_MAIN : SceneEnding_Core 
{
	private Transform mUI_EndDoor;
	private TransitionManager mTransitionManager;
	private bool mIsFinis;

	private Menu_Ending mMenu_Ending;

	public override void Enter()
	{ 
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
		GetThis().fadeInClearTime();
	}

	public override void Update()
	{
		//ドアがすでにあったら
		if (this.mUI_EndDoor)
		{
			if (this.mMenu_Ending)
			{
				return; //処理抜け
			}

			//ボタンメニューが未展開
			if (this.mTransitionManager.isState(TransitionState.IN))
			{
				return; //処理抜け
			}

			//ボタンメニュー作成
			this.mMenu_Ending = SingletonMonoBehaviour<UI_Manager>.GetInstance().create<Menu_Ending>("Menu_Ending");
		}
		else
		{
			//フェードインで待ち
			if (this.mTransitionManager.isState(TransitionState.IN))
			{
				return; //処理抜け
			}

			this.mTransitionManager.whiteFadeOut();
			GetThis().getOpenDoor().gameObject.SetActive(false);

			//ドアを読み込む
			if (this.mUI_EndDoor == null)
			{
				this.loadEndDoor();
			}

		}
	}

	private void loadEndDoor()
	{
		// The end door is loaded from UIs/EndDoor, and the banner ad is shown together with it.
		Transform endDoor = Resources.Load<Transform>("UIs/EndDoor");
		SingletonMonoBehaviour<AdmobSettings>.GetInstance().BannerViewShow();
		this.mUI_EndDoor = UnityEngine.Object.Instantiate(endDoor) as Transform;
		endDoor = null;
		Resources.UnloadAsset(endDoor);
	}
}
