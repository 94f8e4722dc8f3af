using UnityEngine;

/// <summary>
/// FSM（ステート挙動の基本部分）
/// </summary>
public class BR_FSMState<T_ID, T_TYPE> {
	/// <summary>
	/// ステート初期化
	/// </summary>
	/// <returns>ステートのインスタンスを返す.</returns>
	/// <param name="iID">ステート対応ファイナルステートID.</param>
	public virtual BR_FSMState<T_ID, T_TYPE> Init(T_ID iID, BR_FSM<T_ID, T_TYPE> iFSM) {
		// Returns this so AddState can register it in one expression. Calling it again rebinds the
		// state to the newer machine.
		mID = iID;
		mFSM = iFSM;
		return (this);	// for nested call
	}

	/// <summary>
	/// ステート終了処理
	/// </summary>
	public virtual void Terminate() {
		// After this, GetThis throws because mFSM is null.
		mID = default(T_ID);
		mFSM = null;
	}

	/// <summary>
	/// ステート侵入処理
	/// </summary>
	public virtual void Enter() {}

	/// <summary>
	/// ステート更新処理
	/// </summary>
	public virtual void Update() {}

	/// <summary>
	/// ステート脱出処理
	/// </summary>
	public virtual void Exit() {}

	/// <summary>
	/// ステート対応ファイナルステートID取得
	/// </summary>
	/// <returns>ステート対応ファイナルののステートID.</returns>
	public T_ID GetID() { return mID; }
	/// <summary>
	/// ファイナルステートID取得
	/// </summary>
	/// <returns>ファイナルステートのインスタンス.</returns>
	public BR_FSM<T_ID, T_TYPE> GetFSM() { return mFSM; }
	/// <summary>
	/// FSM管理配下の上位インスタンス取得.
	/// </summary>
	/// <returns>FSMに登録された上位インスタンス.</returns>
	public T_TYPE GetThis() { return mFSM.GetThis(); }

	/// <summary>ステートのID<summary>
	private T_ID mID;
	/// <summary>上位ファイナルステートのインスタンス<summary>
	private BR_FSM<T_ID, T_TYPE> mFSM;
}
