/*
 * Wooden box that swaps between open and closed prefabs on each tap. changeState loads each prefab
 * from Resources on first use and parents it under this object. After that it only toggles which
 * one is active, so at most one instance of each exists. Awake clears both references and shows
 * the closed box.
 */
using UnityEngine;

/// <summary>
/// 木製の箱
/// </summary>
public class Gimmick_WoodedBox : GimmickController_Base
{
	/// <summary>
	/// 木製の箱を開けたときのリソースパス
	/// </summary>
	private const string OPEN_RESOURCE_PATH = "Gimmicks/WoodBox_Open";
	
	/// <summary>
	/// 木製の箱を閉めたときのリソースパス
	/// </summary>
	private const string CLOSE_RESOURCE_PATH = "Gimmicks/WoodBox_Close";
	
	private Transform mWoodedBox_Open;		/// <summary>
    /// 木製の箱が空いた状態
    /// </summary>
	
	private Transform mWoodedBox_Close;		/// <summary>
    /// 木製の箱が閉じた状態
    /// </summary>
	
	/// <summary>
	/// 木製の箱の状態
	/// </summary>
	private Gimmick_WoodedBox_State mState;

	public override void Tapped (TapBehaviour iTapBehaviour)
	{
		if(mState == Gimmick_WoodedBox_State.CLOSE){
			changeState(Gimmick_WoodedBox_State.OPEN);
		}else{
			changeState(Gimmick_WoodedBox_State.CLOSE);
		}
	}

	/// <summary>
	/// 状態を設定
	/// </summary>
	/// <param name="iState">設定状態</param>
	public void changeState(Gimmick_WoodedBox_State iState){

		switch (iState) {
		case Gimmick_WoodedBox_State.CLOSE:
			if (mWoodedBox_Open) {
				mWoodedBox_Open.gameObject.SetActive(false);
			}
			if(!mWoodedBox_Close){
				Transform resource = Resources.Load<Transform>(CLOSE_RESOURCE_PATH);
				mWoodedBox_Close = createWoodedBox(resource);
			}
			mWoodedBox_Close.gameObject.SetActive(true);
			break;
		case Gimmick_WoodedBox_State.OPEN:
			if (mWoodedBox_Close) {
				mWoodedBox_Close.gameObject.SetActive(false);
			}
			if(!mWoodedBox_Open){
				Transform resource = Resources.Load<Transform>(OPEN_RESOURCE_PATH);
				mWoodedBox_Open = createWoodedBox(resource);
				// The open prefab is offset from the box origin by (-33, -35) in local units; the
				// closed one stays at zero.
				mWoodedBox_Open.localPosition = new Vector3(-33, -35, 0);
			}
			mWoodedBox_Open.gameObject.SetActive(true);
			break;
		}
		// mState is stored after the switch, so the next Tapped reads the state just applied.
		mState = iState;
	}

	/// <summary>
	/// リソースから生成
	/// </summary>
	/// <returns>生成したオブジェクト</returns>
	/// <param name="iResource">生成するオブジェクトのリソース</param>
	public Transform createWoodedBox ( Transform iResource )
	{
		Transform obj = Instantiate	(	iResource	) as Transform;
		// Assigning parent keeps world position, so localPosition is set afterwards to put the
		// copy at this object's origin.
		obj.parent = transform;
		obj.transform.localPosition = Vector3.zero;	
		iResource = null;
		Resources.UnloadAsset(iResource);
		return obj;
	}

	protected override void Awake ()
	{
		base.Awake ();
		mWoodedBox_Open = null;
		mWoodedBox_Close = null;
		changeState(Gimmick_WoodedBox_State.CLOSE);
	}
}
