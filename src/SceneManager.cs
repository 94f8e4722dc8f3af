/*
 * Scene changes are deferred. changeScene saves, starts a white fade-in unless the target is the
 * ending, and records the target. Update then loads the scene by its enum name once the transition
 * manager reports IDLE.
 */
using UnityEngine;
using SaveData = SharedWisePreference;

public class SceneManager : SingletonMonoBehaviour<SceneManager> {



	private TransitionManager mTransitionManager;
	private bool mIsSettedNextScene;
	private Scene mNextScene;
	private SaveData mSaveData;

	public void changeScene(Scene iScene)
	{
		this.mSaveData.save();

		// The ending scene is requested without starting a fade here.
		if(iScene != Scene.ENDING)
		{
			this.mTransitionManager.whiteFadeIN();
		}

		this.mNextScene = iScene;
		this.mIsSettedNextScene = true;
	}

	protected override void Initialize()
	{
		this.mTransitionManager = SingletonMonoBehaviour<TransitionManager>.GetInstance();
		this.mIsSettedNextScene = false;
		this.mSaveData = SingletonMonoBehaviour<SaveData>.GetInstance();
	}

	private void Update()
	{		
		if (this.mIsSettedNextScene == false)
		{
			return;
		}

		//TransitionManager のトランジションがIDLEに移行してきたら次のシーンへ
		if (this.mTransitionManager.isState(TransitionState.IDLE) == true)
		{
			// The enum value's name is the scene name passed to LoadLevel, for example
			// Scene.ENDING loads "ENDING".
			Application.LoadLevel(this.mNextScene.ToString());
			// Cleared so that each request loads only once.
			this.mIsSettedNextScene = false;
	
		}
	}

}
