/*
 * A main-scene viewer that turns flicks into view changes and saves the current view ID under
 * SCENE_MAIN. Awake registers with the save store and loads before calling changeView, so a saved
 * view replaces startView as the first view shown.
 */
using UnityEngine;
using SaveData = SharedWisePreference;

public class MainViewer : Viewer, ISaveLoad {

	private ViewerManager mViewersManager;

	public const string SAVE_KEY = "SCENE_MAIN";
	public const string KEY_CURRENT_VIEW = "CurrentView";
	public int startView = 1;

	void ISaveLoad.save(SaveData iSaveData){
		iSaveData.set(MainViewer.SAVE_KEY, MainViewer.KEY_CURRENT_VIEW, this.mCurrentView.getID());
	}
	
	void ISaveLoad.load(SaveData iSaveData){
		// startView is the default, so when nothing is saved the inspector value is used.
		this.startView = iSaveData.get(MainViewer.SAVE_KEY, MainViewer.KEY_CURRENT_VIEW, this.startView);
	}
	
	public override void flick_left() {
		this.changeView(mCurrentView.getLeftViewID() ,TransitionType.FADE_IN);
	}

	public override void flick_right() {
		this.changeView(mCurrentView.getRightViewID() ,TransitionType.FADE_IN);
	}

	public override void flick_down() {
		this.changePrevView();
	}

	public override void onTransitionEnd( ViewController iNextViewController ){
	}

	public void changePrevView(){

		//戻れるViewならの分岐
		if(mCurrentView.isFlickPrev())
		{
			this.changeView(mCurrentView.getPrevViewID(true) ,TransitionType.FADE_IN);
		}
	}

	protected override void Awake() {
		base.Awake();
		mViewersManager = SingletonMonoBehaviour<ViewerManager>.GetInstance();
		mViewersManager.changeState(ViewerManagerState.INPUT);
		SingletonMonoBehaviour<SaveData>.GetInstance().addRegister(SAVE_KEY, this);
		SingletonMonoBehaviour<SaveData>.GetInstance().load(SAVE_KEY);

		this.changeView( this.startView);
	}

	private void OnDestroy(){
		// The instance is checked first, so teardown does not call into a save store that is
		// already gone.
		if(SingletonMonoBehaviour<SaveData>.GetInstance()){
			SingletonMonoBehaviour<SaveData>.GetInstance().removeRegister(SAVE_KEY);
		}
	}
}
