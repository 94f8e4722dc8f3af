/*
 * A key-item pickup with a delay: a successful key check starts a coroutine of WaitTimer seconds,
 * and only after it are the item added and the object destroyed. getItemFlg stays true during the
 * wait, so if the object is destroyed first, OnDestroy still grants the item. Sounds play at the
 * check, as in the pickup without a delay.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アイテムが指定時間後に出てくるギミック
/// </summary>
public class Gimmick_GetItem_WithKeyItem_Wait : Gimmick_GetItem
{
    public string keyItemID;
    public bool deleteKeyItem;
    public string dontGetMessege;
    public SEList usedItem;
    public SEList unUsedItem;

    public float WaitTimer;

    bool getItemFlg;

    private void OnDestroy()
    {
        // Only a pickup still waiting out its timer is granted here.
        if (getItemFlg)
        {
            base.itemGet();
        }
    }

    /// <summary>
    /// ギミックの実行処理
    /// </summary>
    protected override void itemGet()
    {
        if (isKeyItemSeleted())
        {
            getItemFlg = true;
            StartCoroutine(waitItemGet());
        }
    }

    #region Protected Functions

    private IEnumerator waitItemGet()
    {
        yield return new WaitForSeconds(WaitTimer);
        // Cleared before base.itemGet destroys the object, so OnDestroy does not grant the item a
        // second time.
        getItemFlg = false;
        base.itemGet();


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

        if (lGimmickManager.isSelectedKeyItem(keyItemID, deleteKeyItem))
        {
            playSE(usedItem);
            return true;
        }

        playSE(unUsedItem);
        return false;
    }

    #endregion

}
