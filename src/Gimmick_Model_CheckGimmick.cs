/*
 * Removes this object once the gimmick keyGimmickID is finished. It checks in Awake for a state
 * already reached, and again whenever that gimmick reports an update.
 */
using UnityEngine;

/// <summary>
/// ギミックを見て、ゲームオブジェクトを削除するクラス
/// </summary>
public class Gimmick_Model_CheckGimmick : GimmickController_Base
{
    public int keyGimmickID;

    #region Public Functions

    /// <summary>
    /// 他のギミックが更新された時
    /// </summary>
    /// <param name="iFinishedGimmick"></param>
    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);
        // Updates from other gimmicks are ignored; the finish flag is then read fresh from
        // Gimmicks rather than from the passed object.
        if (iFinishedGimmick.getID() != keyGimmickID)
        {
            return;
        }
        onOtherGimmickUpdate();
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        onOtherGimmickUpdate();
    }

    private void onOtherGimmickUpdate()
    {
        Gimmick lGimmick = Gimmicks.GetInstance().GetGimmick(keyGimmickID);
        if (lGimmick.isFinish())
        {
            Destroy(gameObject);
        }
    }
}
