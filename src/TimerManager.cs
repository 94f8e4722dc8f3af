/*
 * Keeps a game-time counter that survives scene loads and advances by frame time only while
 * started. It is stored in the SharedWisePreference singleton under SAVE_KEY. Initialize stops
 * counting, registers this object and loads that key, and OnDestroy unregisters it. The loaded
 * time does not advance until start() is called.
 */
using UnityEngine;
using SaveData = SharedWisePreference;

public class TimerManager : SingletonMonoBehaviour<TimerManager>, ISaveLoad
{
	const string SAVE_KEY = "TIME_MANAGER";
	const string KEY_TIMER = "Timer";

	void ISaveLoad.save(SaveData iSaveData)
	{
		iSaveData.set(SAVE_KEY, KEY_TIMER, mTimer);
	}

	void ISaveLoad.load(SaveData iSaveData)
	{
		// Falls back to 0 when nothing is stored.
		mTimer = iSaveData.get(SAVE_KEY, KEY_TIMER, 0.0f);
	}

	/// <summary>
	/// ゲーム時間取得.
	/// </summary>
	/// <returns>ゲーム時間取得.</returns>
	public float getTimer()
	{
		return mTimer;
	}

	/// <summary>
	/// ゲームタイマーを進行停止させる.
	/// </summary>
	public void stop()
	{
		mIsCounting = false;
	}

	/// <summary>
	/// ゲームタイマーを進行再生させる.
	/// </summary>
	public void start()
	{
		mIsCounting = true;
	}

	/// <summary>
	/// ゲームタイマーリセット.
	/// </summary>
	public void reset()
	{
		mTimer = 0.0f;
	}

	void Update()
	{
		if (mIsCounting == true)
		{
			// Scaled frame time, so Time.timeScale also speeds up or halts the count.
			mTimer += Time.deltaTime;
		}
	}

	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		// Stops counting before loading, so the restored time waits for start().
		stop();
		mSaveData = SingletonMonoBehaviour<SaveData>.GetInstance();
		mSaveData.addRegister(SAVE_KEY, this);
		mSaveData.load(SAVE_KEY);
	}

	void OnDestroy()
	{
		// Unity's bool conversion is false for a null or destroyed object, and unregistering is
		// then skipped.
		if (!mSaveData)
		{
			return;
		}
	
		mSaveData.removeRegister(SAVE_KEY);
	}

	#region FIELD
	// ゲーム時間.
	private float mTimer;
	// ゲームタイマー進行状態.
	private bool mIsCounting;
	// セーブデータ情報
	private SaveData mSaveData;
	#endregion
}
