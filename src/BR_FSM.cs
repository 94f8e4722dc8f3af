using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// FSM（コンテキスト部分）
/// </summary>
public class BR_FSM<T_ID, T_TYPE> {
	/// <summary>
	/// 管理対象の親インスタンス取得.
	/// </summary>
	/// <returns>インスタンスを返す.</returns>
	public T_TYPE GetThis() { return mThis; }
	/// <summary>
	/// 型に対応させたファイナルステートのID取得.
	/// </summary>
	/// <returns>型に対応させたファイナルステートのID.</returns>
	public T_ID GetID() { return mCurrentID; }

	/// <summary>
	/// FSMを初期化.
	/// </summary>
	/// <returns>FSMのインスタンスを返す.</returns>
	/// <param name="iThis">管理対象のインスタンス.</param>
	public BR_FSM<T_ID, T_TYPE> Init(T_TYPE iThis) {
		mThis = iThis;
		mStateDictionary = new Dictionary<T_ID, BR_FSMState<T_ID, T_TYPE>>();
		mState = null;
		return (this);	// for nested call
	}
	/// <summary>
	/// FSMの終了処理.
	/// </summary>
	public void Terminate() {
		foreach (BR_FSMState<T_ID, T_TYPE> stt in mStateDictionary.Values) {
			stt.Terminate();
		}
		mStateDictionary.Clear();
		mThis = default(T_TYPE);
		mStateDictionary = null;
		mState = null;
	}
	/// <summary>
	/// ステートを追加登録.
	/// </summary>
	/// <param name="iStateID">型に対応させたファイナルステートのID引数.</param>
	/// <param name="iState">iStateIDに対応した挙動ステートのインスタンス引数.</param>
	public void AddState(T_ID iStateID, BR_FSMState<T_ID, T_TYPE> iState) {
		// Adding also moves the reported ID, so GetID shows the last added state until
		// ChangeState.
		mCurrentID = iStateID;
		// A repeated ID throws, since Dictionary.Add rejects duplicates.
		mStateDictionary.Add(iStateID, iState.Init(iStateID, this));
	}
	/// <summary>
	/// 指定したステートを取得.
	/// </summary>
	/// <returns>挙動ステートのインスタンス.</returns>
	/// <param name="iStateID">型に対応させたファイナルステートのID引数.</param>
	public BR_FSMState<T_ID, T_TYPE> GetState(T_ID iStateID) {
		return (mStateDictionary[iStateID]);
	}

	/// <summary>
	/// ステートの変更（コンテキスト）.
	/// </summary>
	/// <param name="iStateID">型に対応させたファイナルステートのID引数.</param>
	public void ChangeState(T_ID iStateID) {
		// Exit runs before the lookup, so an unknown ID throws after the old state has exited.
		// Passing the same ID re-runs Exit and Enter.
		if(mState != null) { mState.Exit(); }
		mState = mStateDictionary[iStateID];
		mCurrentID = iStateID;
		mState.Enter();
	}
	
	/// <summary>
	/// ステートの更新.
	/// </summary>
	public void Update() {
		// Requires a prior ChangeState, because mState is null until then.
		mState.Update();
	}
	
	/// <summary>管理対象の親インスタンス<summary>
	private T_TYPE mThis;
	/// <summary>ステート挙動インスタンス登録テーブル<summary>
	private Dictionary<T_ID, BR_FSMState<T_ID, T_TYPE>> mStateDictionary;
	/// <summary>ステート挙動の現在値<summary>
	private BR_FSMState<T_ID, T_TYPE> mState;
	/// <summary>ファイナルステートの現在値<summary>
	private T_ID mCurrentID;
}
