/*
 * Shows this object only while every gimmick in keyGimmickID is finished. It re-evaluates in Awake
 * and whenever one of those gimmicks reports an update.
 */
using UnityEngine;

/// <summary>
/// ギミックをチェックして、設定している複数のギミックが終了したら表示されるギミックです。
/// </summary>
public class Gimmick_Model_CheckGimmickOn : GimmickController_Base
{
    /// <summary>
    /// 参照するギミックID
    /// </summary>
    public int[] keyGimmickID;

    #region Public Functions

    /// <summary>
    ///  他のギミックが更新された時
    /// </summary>
    /// <param name="iFinishedGimmick"></param>
    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);
        // A match before the last entry breaks out; otherwise the last entry must match or the
        // update is ignored.
        for (int i = 0; i < keyGimmickID.Length; i++)
        {
            if (i == keyGimmickID.Length - 1)
            {
                if (iFinishedGimmick.getID() != keyGimmickID[i])
                {
                    return;
                }
            }
            else
            {
                if (iFinishedGimmick.getID() == keyGimmickID[i])
                {
                    break;
                }
            }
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
        int lfinishedCount = 0;

        for (int i = 0; i < keyGimmickID.Length; i++)
        {

            Gimmick lGimmick = Gimmicks.GetInstance().GetGimmick(keyGimmickID[i]);
            if (lGimmick.isFinish())
            {
               
                lfinishedCount++;
            }
        }
        // The object is hidden first and reactivated only on a full count, so a gimmick that goes
        // back to unfinished hides it again. Example: with IDs {2,5} and only 2 finished, the
        // count is 1 and the object stays inactive.
        gameObject.SetActive(false);
        if (lfinishedCount == keyGimmickID.Length)
        {
            gameObject.SetActive(true);
        }
    }
}
