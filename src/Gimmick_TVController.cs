/*
 * TV that reacts only to taps made while the TVController item is selected. The first such tap
 * switches the set on; later taps step mChannel from 1 to 12 and back to 1. After each change,
 * updateStatus replaces the single child under screenLocator with a loaded screen prefab, a
 * specific one for channels 1, 6 and 7 and a shared fallback otherwise. updateStatus_Number then
 * does the same for the channel number under channelLocator. Awake starts the set off, on channel
 * 1.
 */
using UnityEngine;

/// <summary>
/// テレビ制御ギミック
/// リモコンを選択してからタップすると
/// 現在のチャンネルから1つ上のチャンネルに 切り替わり
/// チャンネルに応じた画面と数字を表示する
/// </summary>
public class Gimmick_TVController : GimmickController_Base
{
	private const string TV_CONTOLLER_ID = "TVController";	// リモコンアイテムのID
	private const string RESOUCE_SCREEN_PATH_FORMAT = "Gimmicks/TVScreen/TVScreen_"; // テレビ画面のリソース正規表現
	private const string RESOUCE_NUMBER_PATH_FORMAT = "Gimmicks/TVScreen/Numbers/"; // チャンネル数字のリソース正規表現
	private const int CORRECT_NUMBER_RED = 1;				// ナンバー1
	private const int CORRECT_NUMBER_BLUE = 6;				// ナンバー6
	private const int CORRECT_NUMBER_YELLOW = 7;			// ナンバー7
	
	public int[] channnelNumbers;				// ロックされているチャンネルのナンバー
	public Transform screenLocator;				// テレビ画面生成位置
	public Transform channelLocator;			// チャンネルの数字生成位置
	public Switch tv_switch;					// テレビ本体
	public SEList inputedSE;					// 入力したSEのリソース
	

	private int mChannel;						// 現在のチャンネル

	// オン・オフのステートを返す
	private bool getSwitch ( )
	{
		return tv_switch.isSwitch ( );
	}

	// オン・オフのステートをセットする
	private void setSitch ( bool iIs ) 
	{
			tv_switch.setSwitch ( iIs );
	}


	/// <summary>
	/// TAPされたらチャンネルを次に進める
	/// </summary>
	public override void Tapped ( TapBehaviour iTapBehaviour )
	{
		base.Tapped ( iTapBehaviour );
	
			Item selectItem = Menu_ItemSlot.getInstamce ( ).getSelectedItem ( );
			if ( selectItem == null || selectItem.getStringID() != TV_CONTOLLER_ID ) {
					return;
			}

			// When the set is off, the tap only turns it on and keeps the current channel, so the
			// first screen shown is channel 1.
			if ( getSwitch ( ) ) {
					incrementmChannel ( );
			} else {
					setSitch ( true );
			}
			
			updateStatus ( );

			playSE ( inputedSE );
	}
	/// <summary>
	/// チャンネル状況を更新
	/// </summary>
	private void updateStatus ( )
	{
			if ( !getSwitch ( ) ) {
					Destroy ( screenLocator.GetChild ( 0 ).gameObject );
					return;
			}

			//リソースのパスを生成

			string resourcePath = string.Empty;
			switch ( mChannel ) {
			case CORRECT_NUMBER_BLUE:
			case CORRECT_NUMBER_YELLOW:
			case CORRECT_NUMBER_RED:
					resourcePath = RESOUCE_SCREEN_PATH_FORMAT + mChannel;
					break;
			default:
					resourcePath = RESOUCE_SCREEN_PATH_FORMAT + "SandStorm";
					break;
			}

			//過去に画面を生成していたら前の画面を削除
			if ( screenLocator.childCount > 0 ) {
					Transform oldScreen = screenLocator.GetChild ( 0 );
					Destroy ( oldScreen.gameObject );
			}
	
			//リソースのロード処理。
			Transform newScreen = Instantiate (	Resources.Load<Transform> ( resourcePath ) ) as Transform;

			
			// Setting parent keeps the prefab's world position, so localPosition is reset to place
			// it exactly on the locator.
			newScreen.parent = screenLocator;
			newScreen.localPosition = Vector3.zero;
			
			
			
			updateStatus_Number ( );
	}

	

	/// <summary>
	/// 他のギミックの初期化直後に呼ばれる処理
	/// </summary>
	/// <param name="iFinishedGimmick">呼ばれたギミック</param>
	public override void onOtherGimmickUpdate ( Gimmick iFinishedGimmick )
	{
			base.onOtherGimmickUpdate ( iFinishedGimmick );
	}

		
	protected override void Awake ()
	{
			base.Awake ();
			// OFFにする
			setSitch ( false );
			// チャンネルを1にセット
			mChannel = 1;
	}

	private void incrementmChannel ( )
	{
			mChannel ++;
			// チャンネルの上限に達していたら
			if ( 12 < mChannel ) {
					mChannel = 1;
			}
	}

	private void updateStatus_Number ( )
	{
			if ( !getSwitch ( ) ) {
					Destroy ( channelLocator.GetChild ( 0 ).gameObject );
					return;
			}

			if ( channelLocator.childCount > 0 ) {
					Transform oldNumber = channelLocator.GetChild ( 0 );
				Destroy ( oldNumber.gameObject );
			}
			
			// Number prefabs are named by the bare channel number, e.g.
			// Gimmicks/TVScreen/Numbers/7.
			string resourcePath = RESOUCE_NUMBER_PATH_FORMAT + mChannel;
			Transform newNumber = Instantiate (
					Resources.Load<Transform> ( resourcePath )) as Transform;
			newNumber.parent = channelLocator;
			newNumber.localPosition = Vector3.zero;
	}

	
}
