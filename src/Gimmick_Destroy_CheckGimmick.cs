/*
 * Removes this object, and the extra objects in adDestroyObj, once every gimmick listed in
 * checkGimmickID is finished, and marks its own gimmick finished. The check runs in Awake, so an
 * already solved state removes the object at load. It runs again whenever a listed gimmick reports
 * an update. The sound plays only when its own gimmick was not yet finished, that is on a fresh
 * solve.
 */
using UnityEngine;

/// <summary>
/// 指定したギミックがクリアしたら消えるよみたいなクラス
/// </summary>
public class Gimmick_Destroy_CheckGimmick : GimmickController_Base
{
    public int[] checkGimmickID;
    public GameObject[] adDestroyObj;
    public SEList destroySe;//エフェクト音

    #region Public Functions

    /// <summary>
    /// 他のギミックを変化させた時の監視関数
    /// </summary>
    /// <param name="iFinishedGimmick">終了したGimmick</param>
    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);
        // Filters updates to the listed IDs: a match breaks out, and reaching the last entry
        // without a match returns before the recount.
        for (int i = 0; i < checkGimmickID.Length; i++)
        {
            if (i == checkGimmickID.Length - 1)
            {
                if (checkGimmickID[i] != iFinishedGimmick.getID())
                {
                    return;
                }
            }
            else
            {
                if (checkGimmickID[i] != iFinishedGimmick.getID())
                {
                    continue;
                }
                break;
            }
        }

        updateStatus();
    }


    /// <summary>
    /// タップが終了した時
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void OnTappedExit(TapBehaviour iTapBehaviour)
    {
        base.OnTappedExit(iTapBehaviour);
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        updateStatus();
    }

    void updateStatus()
    {
        Gimmick[] lGimmicks = new Gimmick[checkGimmickID.Length];
        Gimmick lFinish = Gimmicks.GetInstance().GetGimmick(getID());
        int finishCount = 0;
        for (int i = 0; i < checkGimmickID.Length; i++)
        {
            lGimmicks[i] = Gimmicks.GetInstance().GetGimmick(checkGimmickID[i]);
            // A listed ID with no gimmick data removes this object outright.
            if (lGimmicks[i] == null)
            {
                Destroy(gameObject);
                break;
            }
            if (lGimmicks[i].isFinish())
            {
                finishCount++;
            }

        }

        // Example: with IDs {4,7}, both finished gives finishCount 2 and the objects are removed;
        // only one finished gives 1 and nothing happens.
        if (finishCount == checkGimmickID.Length)
        {
            // The gimmick's own finish flag tells a fresh solve from the reload of a solved state,
            // so the sound is not replayed at load.
            if (!lFinish.isFinish())
            {
                playSE(destroySe);
            }
            Destroy(gameObject);
            lFinish.setFinish(true);

            for (int i = 0; i < adDestroyObj.Length; i++)
            {
                if (adDestroyObj[i] != null)
                {
                    Destroy(adDestroyObj[i]);
                }
            }
        }
    }
}
