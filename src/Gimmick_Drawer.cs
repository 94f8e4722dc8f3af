/*
 * A two-state toggle: each tap flips between an open and a closed look by activating openObject or
 * closeObject. open and close are public, so other code can force either state. Awake always
 * starts it closed. Both objects are used without a null check, so both must be assigned.
 */
using UnityEngine;

/// <summary>
/// 開いて閉じて見たいな感じのギミックです
/// </summary>
public class Gimmick_Drawer : GimmickController_Base
{
    /// <summary>
    /// ギミックの状態
    /// </summary>
    enum State
    {
        /// <summary>
        /// OPEN is 0, the enum's default, so mState reads OPEN until Awake sets it.
        /// </summary>
        OPEN = 0,
        CLOSE,
    }

    #region Public Property

    /// <summary>
    /// 開いた時に表示するオブジェクト
    /// </summary>
    public GameObject openObject;

    /// <summary>
    /// 閉じてる時に表示するオブジェクト
    /// </summary>
    public GameObject closeObject;

    #endregion

    State mState;

    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);

        if (mState == State.CLOSE)
        {
            open();
        }
        else if (mState == State.OPEN)
        {
            close();
        }
    }

    /// <summary>
    /// 強制的に開く
    /// </summary>
    public void open()
    {
        mState = State.OPEN;
        openObject.SetActive(true);
        closeObject.SetActive(false);
    }

    /// <summary>
    /// 強制的に閉じる
    /// </summary>
    public void close()
    {
        mState = State.CLOSE;
        openObject.SetActive(false);
        closeObject.SetActive(true);
    }

    #endregion

    protected override void Awake()
    {
        base.Awake();
        // close() sets the same state again and also syncs the two objects to it.
        mState = State.CLOSE;
        close();
    }

}
