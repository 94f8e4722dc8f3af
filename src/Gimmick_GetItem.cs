/*
 * A collectible gimmick: a tap adds item getItemID to the slot menu, marks this gimmick finished,
 * opens the item window at the object's position and destroys the object. Awake destroys an object
 * that was already collected before the base setup runs. itemGet is virtual so subclasses can put
 * conditions in front of the pickup.
 */
using UnityEngine;

/// <summary>
/// アイテムゲットギミックです。
/// </summary>
public class Gimmick_GetItem : GimmickController_Base
{
    /// <summary>
    /// ゲットするアイテムのID
    /// </summary>
    public int getItemID;

    #region Protected Paramevters

    /// <summary>
    /// 使用するギミックのデータ
    /// </summary>
    private Gimmick mGimmick;

    #endregion

    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);
        itemGet();
    }
    #endregion

    protected override void Awake()
    {
        // Reads the saved finish flag before the base setup, so a collected item does not reappear
        // and base.Awake is skipped for it.
        mGimmick = Gimmicks.GetInstance().GetGimmick(id);
        if (mGimmick.isFinish())
        {
            Destroy(gameObject);
            return;
        }
        base.Awake();
    }

    /// <summary>
    /// アイテムをゲットした時の処理
    /// </summary>
    protected virtual void itemGet()
    {
        Item lItem = Items.GetInstance().GetItem(getItemID);
        Menu_ItemSlot.getInstamce().addItem(lItem);
        // The finish flag is set before the window opens and the object is destroyed, so on a
        // later load Awake removes the object at once.
        mGimmick.setFinish(true);

        UIWindowManager.GetInstance().openItemWindow(gameObject, this.transform.position, lItem);
        GameObject.Destroy(gameObject);
    }
}
