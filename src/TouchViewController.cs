/*
 * Counts presses on scene objects whose name or tag is listed in checkObj, and shows an
 * interstitial ad once enough of them come in quick succession. Each press restarts a countdown of
 * rotateTime seconds. A listed press adds to the count, while a press anywhere else clears it. A
 * release close to the press point, on the same listed object, plays the tap sound.
 */
using System;
using UnityEngine;
using Facebook.MiniJSON;

/// <summary>
/// タッチしてカメラ回転.
/// </summary>
public class TouchViewController : SingletonMonoBehaviour<TouchViewController> {

    #region フリック判定用パラメータ

    /// <summary>
    /// フリックを判定する距離の閾値.
    /// </summary>
    private const float FLICK_DISTANCE = 100f;

    #endregion

	public int touchCount;//リアルタイムのタッチカウント
	bool TouchFlg;
	Vector2 tapPos; //タップ位置
	GameObject hitObj;//タップしたオブジェクト

	float timer;//gui表示の時間
	public float rotateTime;//guiの表示時間
	public int rotateCount;//カメラが回転する回数
	public string[] checkObj;//ジャイロが回転する場所

	void  Awake (){
		DontDestroyOnLoad(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)) {
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			String name ="";
			String tag = "";
			bool touch = false;
            //ぶつかったところに 特定のオブジェクトがあるかどうか
            tapPos = Input.mousePosition;
			if (Physics.Raycast(ray, out hit)) {
				hitObj = hit.transform.gameObject;
				name = hit.transform.gameObject.name;
				tag = hit.transform.tag;
				for (int i=0; i<checkObj.Length; i++){
					if(checkObj[i] == name || checkObj[i] == tag){
						touch = true;
						break;
					}
				}
			}

			// 触った場所が特定の場所だったら　ドリック判定する
			if(touch){
				// A running timer means this press came within rotateTime of the last one.
				// Otherwise the run starts over at one. For example, with rotateTime 0.5, presses
				// 0.3 seconds apart keep counting.
				if(timer >0){//タイマー経過時間ではない場合
					//タップしてからカウントを進める
					//触ったのが特定の場所だった場合　カウンターを進める
					touchCount ++;
				}else{
					//カウンターを初期化する
					//先に触ったのが特定の場所だった場合　カウンターを進める
					touchCount = 1;
				}
			}else{
				//タッチした場所が特定の場所ではない場合は　カウンターを初期化する
				ResetCount();
			}


			//タイマーを初期化する
			timer = rotateTime;



		}else if(Input.GetMouseButtonUp(0)){ // ボタンが離されたとき
            // フリックのみを対象として、タップに関しては処理しない
            if (Math.Abs(tapPos.x - Input.mousePosition.x) > FLICK_DISTANCE ||
                Math.Abs(tapPos.y - Input.mousePosition.y) > FLICK_DISTANCE)
                return;

			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			//ぶつかったところに 特定のオブジェクトがあるかどうか
			if (Physics.Raycast(ray, out hit)) {
				// The release counts only on the same object the press hit. Otherwise hitObj is
				// cleared.
				if(hitObj == null || hitObj != hit.transform.gameObject){//タップしたオブジェクトが変わった場合は処理を止める
					hitObj = null;
					return;
				}
				String name = hit.transform.gameObject.name;
				String tag = hit.transform.tag;
				for (int i=0; i<checkObj.Length; i++){
					if(checkObj[i] == name || checkObj[i] == tag){ 
						SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.TAP);
						break;
					}
				}
			}
		}


		// The timer only counts down while it is positive. It can end slightly below zero, which
		// the press check treats as expired.
		if(timer > 0){
			timer -= Time.deltaTime;
		}

		// With rotateCount 3, the third quick listed press shows the ad. ResetCount then sets
		// TouchFlg back to false, so the next run shows it again. rotateCount must be above zero,
		// or a reset count of zero meets it every frame.
		if(!TouchFlg && touchCount>=rotateCount){
			AdmobSettings.GetInstance().ShowInterstitial();
			TouchFlg = true;
			ResetCount();
			Debug.Log("view");
		}

	}

	/// <summary>
	/// カウントリセット
	/// </summary>
	public void ResetCount(){
		TouchFlg = false;
		touchCount = 0;
		timer = 0;
	}

}
