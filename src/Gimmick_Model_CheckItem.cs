/*
 * Removes this object once the item keyItemID is unlocked. It checks in Awake and after every
 * gimmick update, whichever gimmick sent it.
 */
using UnityEngine;

/// <summary>
/// 指定のアイテムを持ってたら、消えるみたいなギミックです
/// </summary>
public class Gimmick_Model_CheckItem : GimmickController_Base
{
    public int keyItemID;
    Item mKeyItem;

    #region Public Functions

    /// <summary>
    /// 他のギミックが変更したかどうか
    /// </summary>
    /// <param name="iFinishedGimmick"></param>
    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);
        updateStatus();
    }

    #endregion
    
    void updateStatus()
    {
        // The unlock state is read on each call, from the item fetched once in Awake.
        if (mKeyItem.isUnLock())
        {
            Destroy(gameObject);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        mKeyItem = Items.GetInstance().GetItem(keyItemID);
        updateStatus();
    }
}
