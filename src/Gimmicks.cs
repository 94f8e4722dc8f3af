/*
 * Singleton registry of the Gimmick records in List, with an int-keyed dictionary for lookup by ID
 * and a linear search by name. Initialize builds the dictionary, registers with the shared save
 * data under GIMMICKS and loads at once, which restores each gimmick's finished flag through
 * ISaveLoad.load. Saving writes one finished value per gimmick, in a section named from its ID.
 * OnDestroy unregisters.
 */
using System.Collections.Generic;

using UnityEngine;
using SaveData = SharedWisePreference;

/// <summary>
/// ギミックのインスタンスを保持・管理するクラス
/// 管理者の辞書型を持つ
/// ギミックのロードをする
/// ギミックの一つを返すGetGimmick
/// ギミックすべてが格納されたリストを返すGetGimmicksを持つ
/// </summary>
public class Gimmicks : XMLSingleton<Gimmicks>, ISaveLoad
{
	const string RESOURCE_PATH_FORMAT = "Gimmicks/Gimmick_{0:000}";	// 正規表現
	const string RESOURCE_PATH_FORMAT_ICON = "GimmickIcons/Gimmick_{0:000}";	// 正規表現

	const string SAVE_KEY = "GIMMICKS";
	const string PREFIX_FORMAT = "{0:000}";
	const string KEY_FINISHED = "finished";

	/// <summary>
	/// 管理するギミックの辞書型クラス
	/// </summary>
	[System.Serializable ()]
	private class GimmickDictionary : IIdentifiableDictionary<int,Gimmick> {
		public GimmickDictionary ( Gimmick[] iList, int iInvalid ) : base ( iList, iInvalid )
		{
		}
	};
	/// <summary>
	/// 管理するギミックの実体を格納したリスト
	/// </summary>
	public Gimmick[] List;

	private GimmickDictionary mGimmickDictionary;		// 管理するギミックの辞書型
	
	/// <summary>
	/// ギミックの保存処理
	/// </summary>
	/// <param name="iSaveData">保存先</param>
	void ISaveLoad.save ( SaveData iSaveData )
	{
			foreach ( Gimmick gimmick in GetGimmicks() ) {
					// Section keys join the prefix and a zero-padded ID, e.g. ID 7 gives
					// GIMMICKS_007.
					string sectionKey = string.Format ( SAVE_KEY + "_" + PREFIX_FORMAT, gimmick.ID );
					iSaveData.set ( sectionKey, KEY_FINISHED, gimmick.isFinish ( ) );
			}
	}
	
	/// <summary>
	/// ギミックの読み込み処理
	/// </summary>
	/// <param name="iSaveData">読み込み元</param>
	void ISaveLoad.load ( SaveData iSaveData )
	{
			foreach ( Gimmick gimmick in GetGimmicks() ) {
					string sectionKey = string.Format ( SAVE_KEY + "_" + PREFIX_FORMAT, gimmick.ID );
					gimmick.setFinish ( iSaveData.get (sectionKey, KEY_FINISHED, gimmick.isFinish ( ) ) );
			}
	}
	
	/// <summary>
	/// すべてのギミックを返す
	/// </summary>
	/// <returns>ギミックのリストの配列</returns>
	public Gimmick[] GetGimmicks( )
	{
		return List;
	}

	/// <summary>
	/// ギミックの実体を返す
	/// </summary>
	/// <param name="iID">ギミックのID</param>
	/// <returns>eIDと一致するアイテム</returns>
	public Gimmick GetGimmick( int iID )
	{
		// Unknown IDs return null instead of throwing; some callers, such as the tapped lock
		// check, treat null as unlocked.
		return mGimmickDictionary.ContainsKey ( iID ) ? mGimmickDictionary[ iID ] : null;
	}
	
	/// <summary>
	/// ギミックの名前で実体を返す
	/// </summary>
	/// <param name="iName">ギミックの名前</param>
	/// <returns>eNameと一致するギミックの実体</returns>
	public Gimmick GetGimmick( string iName )
	{
		foreach ( Gimmick item in List ) {
			// The name match is case-sensitive and returns the first hit; a null iName throws.
			if ( iName.Equals ( item.Name ) ) {
				return item;
			}
		}
		return null;
	}

		/// <summary>
		/// 初期化処理
		/// </summary>
		protected override void Initialize ()
		{
				mGimmickDictionary = new GimmickDictionary ( List, 0 );
				SaveData saveData = SingletonMonoBehaviour<SaveData>.GetInstance ();
				saveData.addRegister ( SAVE_KEY, this );
				saveData.load ( SAVE_KEY );
		}

		private void OnDestroy ()
		{
				SaveData saveData = SingletonMonoBehaviour<SaveData>.GetInstance ();
				// Unity's overloaded bool test is false when the save object has already been
				// destroyed.
				if ( !saveData ) {
						return;
				}
				saveData.removeRegister ( SAVE_KEY );
		}

}
