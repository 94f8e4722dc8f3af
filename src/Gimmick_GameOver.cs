/*
 * Shows a game-over object when a watched gimmick finishes. It then waits for the GameOver
 * component's flag to be raised. After that it clears the triggering gimmick's finish flag, puts
 * an item back in the slot and lowers the flag again. The watched IDs come from checkKeyId, and
 * resetId remembers which one triggered. Backward flicks on the current main view are turned off
 * at the start of the wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ゲームオーバーギミックです
/// </summary>
public class Gimmick_GameOver : GimmickController_Base
{
    public int[] checkKeyId;
    public GameObject GameOverObj;
    public GameOver mGameOver;
    public int resetId;
    #region Public Functions

    public override void onOtherGimmickUpdate(Gimmick iFinishedGimmick)
    {
        base.onOtherGimmickUpdate(iFinishedGimmick);

        // A match before the last entry breaks out; otherwise the last entry must match or the
        // update is ignored.
        for (int i = 0; i < checkKeyId.Length; i++)
        {
            if (i == checkKeyId.Length - 1)
            {
                if (iFinishedGimmick.getID() != checkKeyId[i])
                {
                    return;
                }
            }
            else
            {
                if (iFinishedGimmick.getID() == checkKeyId[i])
                {
                    break;
                }
            }
        }


        if (iFinishedGimmick.isFinish())
        {
            Debug.Log(iFinishedGimmick.getID().ToString());
            // Stored so the coroutine clears the same gimmick that triggered it.
            resetId = iFinishedGimmick.getID();
            update();
        }

    }

    IEnumerator ResetFlg()
    {
        ViewerManager.GetInstance().mainViewer.getCurrentView().mView.FlickPrev = false;
        // Checked once per frame until the GameOver component sets GameOverFlg.
        while (!mGameOver.GameOverFlg)
        {
            yield return null;
        }
        Gimmicks.GetInstance().GetGimmick(resetId).setFinish(false);
        // The item ID here is fixed in code rather than set in the inspector.
        Item lItem = Items.GetInstance().GetItem(11);
        Menu_ItemSlot.getInstamce().addItem(lItem);
        mGameOver.GameOverFlg = false;
    }

    void update()
    {
        if (GameOverObj != null)
        {
            GameOverObj.SetActive(true);
        }

        StartCoroutine(ResetFlg());

    }
    #endregion
}
