/*
 * A pickup that succeeds only while the key item keyItemID is selected in the slot menu, using the
 * key up when deleteKeyItem is set. Each attempt plays usedItem on success or unUsedItem on
 * failure, and a failed tap leaves the object in place.
 */
using UnityEngine;

/// <summary>
/// アイテムを持っていないと取れないギミッククラス
/// </summary>
public class Gimmick_GetItem_WithKeyItem : Gimmick_GetItem
{
	public string keyItemID;
	public bool deleteKeyItem;
	public string dontGetMessege;
    public SEList usedItem;
    public SEList unUsedItem;

    #region Protected Functions

    /// <summary>
    /// ギミックの実行処理
    /// </summary>
    protected override void itemGet()
	{
        if (isKeyItemSeleted())
        {
            base.itemGet();
        }
	}
#endregion

#region Private Functions

    /// <summary>
    /// キーアイテムが選択されているかどうか
    /// </summary>
    /// <returns></returns>
    private bool isKeyItemSeleted()
	{
		GimmickManager lGimmickManager = GimmickManager.GetInstance();

		// The same result chooses the sound and gates the pickup, so a failed check never finishes
		// the gimmick.
		if( lGimmickManager.isSelectedKeyItem (keyItemID, deleteKeyItem ) )
		{
            playSE(usedItem);
            return true;
        }

        playSE(unUsedItem);
        return false;
	}

	#endregion

}
