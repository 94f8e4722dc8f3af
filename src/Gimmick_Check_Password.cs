/*
 * A combination-lock gimmick. It listens for other gimmicks finishing and records the IDs of those
 * listed in checkGimmickID as a sequence in inputKey, lighting one view gimmick per entry. Once as
 * many entries as CheckKey holds have been taken, it compares the sequence with CheckKey, waits
 * checkTime, then sets either the clear gimmick or the error gimmick and plays the matching sound.
 * After a second checkTime wait it resets every input gimmick, the error and clear gimmicks and
 * the count, and sets its own finish flag to whether the code was right. Awake clears all the
 * flags involved, so each load starts from a blank entry.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 番号チェック用のギミック
/// </summary>
public class Gimmick_Check_Password : GimmickController_Base
{
    /// <summary>
    /// The expected sequence of gimmick IDs, compared element by element with inputKey.
    /// </summary>
    public int[] CheckKey;//チェック用のキー
    /// <summary>
    /// The entered IDs by position; its length caps how many entries are stored.
    /// </summary>
    public int[] inputKey;//入力用のキー
    public int[] checkGimmickID;//チェック用
    /// <summary>
    /// The next write position in inputKey; reaching CheckKey.Length triggers the check.
    /// </summary>
    public int checkCount;//チェック用カウント
    GimmickController_Base mCheckGimmick;//添付してるギミック
    public float checkTime;//判定までの時間

    public int erroKey;//セットするキー
    public int clearKey;//クリアーキー
    public int[] viewGimmicksId;//視覚用ギミックID

    public SEList errorSe;
    public SEList clearSe;

    /// <summary>
    /// 0 while accepting input, 1 for a wrong sequence and 2 for a right one. Any nonzero value
    /// blocks new input until checkWait sets it back to 0.
    /// </summary>
    int clearFlg;//クリアフラグ用
    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < checkGimmickID.Length; i++)
        {
            Gimmicks.GetInstance().GetGimmick(checkGimmickID[i]).setFinish(false);
        }
        for (int i = 0; i < viewGimmicksId.Length; i++)
        {
            Gimmicks.GetInstance().GetGimmick(viewGimmicksId[i]).setFinish(false);
        }
        Gimmicks.GetInstance().GetGimmick(erroKey).setFinish(false);
        Gimmicks.GetInstance().GetGimmick(clearKey).setFinish(false);

    }

    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);
        // Only a gimmick that is now finished counts as a press; updates with the flag cleared are
        // ignored.
        if (!iFinishedGimmick.isFinish())
        {
            return;
        }

        // A matching ID is recorded in either branch. A match before the last entry breaks out,
        // and reaching the last entry without a match returns without a status update.
        for (int i = 0; i < checkGimmickID.Length; i++)
        {
            if (i == checkGimmickID.Length - 1)
            {
                if (checkGimmickID[i] != iFinishedGimmick.getID())
                {
                    return;
                }
                // While a result is pending, the press is undone by clearing its flag, so the
                // input gimmick does not stay finished.
                if (clearFlg != 0)
                {
                    iFinishedGimmick.setFinish(false);
                    return;
                }
                if (inputKey.Length > checkCount)
                {
                    inputKey[checkCount] = iFinishedGimmick.getID();
                    // View gimmicks are lit in entry order; if there are fewer view gimmicks than
                    // entries, the extra entries light nothing.
                    if (checkCount < viewGimmicksId.Length)
                    {
                        Gimmicks.GetInstance().GetGimmick(viewGimmicksId[checkCount]).setFinish(true);
                    }
                    checkCount++;
                }
            }
            else
            {
                if (checkGimmickID[i] != iFinishedGimmick.getID())
                {
                    continue;
                }
                if (clearFlg != 0)
                {
                    iFinishedGimmick.setFinish(false);
                    return;
                }
                if (inputKey.Length > checkCount)
                {
                    inputKey[checkCount] = iFinishedGimmick.getID();
                    if (checkCount < viewGimmicksId.Length)
                    {
                        Gimmicks.GetInstance().GetGimmick(viewGimmicksId[checkCount]).setFinish(true);
                    }
                    checkCount++;
                }
                break;
            }
        }
        updateStatus();
    }


    void updateStatus()
    {
        Gimmick[] lGimmicks = new Gimmick[checkGimmickID.Length];
        // Example: CheckKey {3,1,2} with inputs 3,1,2 gives clearFlg 2; inputs 3,2,1 give 1, since
        // one mismatch is enough.
        if (checkCount == CheckKey.Length)
        {
            clearFlg = 2;
            for (int i = 0; i < CheckKey.Length; i++)
            {
                if (inputKey[i] != CheckKey[i])
                {
                    clearFlg = 1;
                }
            }
            // The result is acted on after checkTime, and the nonzero clearFlg blocks input in the
            // meantime.
            StartCoroutine(checkCler());
        }
    }

    IEnumerator checkCler()
    {
        yield return new WaitForSeconds(checkTime);
        if (clearFlg == 2)
        {
            gimmickClear();
        }
        else
        {
            gimmickFailed();
        }
    }

    IEnumerator checkWait(bool flg)
    {

        yield return new WaitForSeconds(checkTime);
        for (int i = 0; i < checkGimmickID.Length; i++)
        {
            Gimmicks.GetInstance().GetGimmick(checkGimmickID[i]).setFinish(false);
        }

        // The reset comes after the result has been shown for checkTime; from here on, input is
        // accepted again.
        clearFlg = 0;
        checkCount = 0;
        // The gimmick's own finish flag keeps the last result: true after a right code, false
        // after a wrong one.
        Gimmicks.GetInstance().GetGimmick(getID()).setFinish(flg);
        Gimmicks.GetInstance().GetGimmick(erroKey).setFinish(false);
        Gimmicks.GetInstance().GetGimmick(clearKey).setFinish(false);

    }

    void gimmickClear()
    {
        for (int i = 0; i < viewGimmicksId.Length; i++)
        {
            Gimmicks.GetInstance().GetGimmick(viewGimmicksId[i]).setFinish(false);
        }

        playSE(clearSe);
        Gimmicks.GetInstance().GetGimmick(clearKey).setFinish(true);

        StartCoroutine(checkWait(true));
    }

    void gimmickFailed()
    {
        for (int i = 0; i < viewGimmicksId.Length; i++)
        {
            Gimmicks.GetInstance().GetGimmick(viewGimmicksId[i]).setFinish(false);
        }

        playSE(errorSe);
        Gimmicks.GetInstance().GetGimmick(erroKey).setFinish(true);
        StartCoroutine(checkWait(false));
    }

}
