/*
 * Schedules an Android local notification through AlertView when the app is paused or quits, and
 * cancels it when the app resumes. Nothing happens unless useAlert is set. Each time an alarm is
 * scheduled, the delay is recomputed from the device clock. It is the seconds left until 20:00 of
 * the current day plus a fixed ALERT_SECOND offset.
 */
using UnityEngine;
using System;

public class AlertManager : SingletonMonoBehaviour<AlertManager> {

	// アラーム通知メッセージ
	private	const	string	ALERT_MESSEGE = "謎の球体からすぐ脱出せよ";
	// アラーム通知秒
	private	const	int		ALERT_SECOND = 259200;
	// アラーム通知バッチ管理番号
	private	const	int 	ALERT_BADGE_NUMBER = 1;
	// アラーム使用するかどうか
	public	bool	useAlert;
	// 時間を秒数で管理するための変数
	private	int		nowHour;
	private	int		nowMinute;
	private	int		totaleSecound;

	void Awake () {
		DontDestroyOnLoad (gameObject);
		// Cancels notification id 0, and only when useAlert is already set at Awake.
		resetAlertNumber ();
	}

	/// <summary>
	/// アプリ一時停止処理。
	///  アプリから離れた時にアラーム通知を鳴らす
	/// </summary>
	/// <param name="iPauseStatus">アプリが起動中か</param>
	void OnApplicationPause(bool iPauseStatus) {	
		if(!useAlert){
			return;
		}
		// Example: at 10:15 this gives 3600*9 + 60*45 = 35100 s, which lands on 20:00. After 20:00
		// the sum goes negative, so the target is still 20:00 of the same day.
		nowHour = 3600 * (19 - DateTime.Now.Hour);		
		nowMinute = 60 * (60 - DateTime.Now.Minute);
		totaleSecound = nowHour + nowMinute;
		// True means the app is leaving the foreground, so the alarm is scheduled. False means it
		// is resuming, so the same id is cancelled.
		if (iPauseStatus) {
			AlertView.AndroidAlerm (ALERT_SECOND + totaleSecound, ALERT_MESSEGE, ALERT_MESSEGE, "Sphere Room", ALERT_BADGE_NUMBER);
			
		} else {
			AlertView.AndroidAlermCancel (ALERT_BADGE_NUMBER);
		}
	}
	/// <summary>
	/// アラーム通知のバッチ番号リセット
	/// </summary>
	private void resetAlertNumber(){

		if(!useAlert){
			return;
		}

		AlertView.AndroidAlermCancel (0);
	}

	/// <summary>
	/// アプリ終了直前に呼ばれる関数、アラーム通知登録
	/// </summary>
	void OnApplicationQuit(){
		if(!useAlert){
			return;
		}
		nowHour = 3600 * (19 - DateTime.Now.Hour);		
		nowMinute = 60 * (60 - DateTime.Now.Minute);
		totaleSecound = nowHour + nowMinute;
		AlertView.AndroidAlerm (ALERT_SECOND + totaleSecound, ALERT_MESSEGE, ALERT_MESSEGE, "Sphere Room", ALERT_BADGE_NUMBER);
	}
}
