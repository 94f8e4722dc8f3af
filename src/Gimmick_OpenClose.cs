/*
 * A base for two-state gimmicks: it tracks open or closed and activates openObject or closeObject
 * to match, and either object may be left unset. Subclasses change the state through open and
 * close, optionally playing openSE or closeSE, and read it with isOpen. Awake always starts
 * closed, and the parameterless open and close also appear on the inspector context menu.
 */
using UnityEngine;

/// <summary>
/// 標準的なギミック
/// </summary>
public class Gimmick_OpenClose : GimmickController_Base
{
    protected enum State
    {
        /// <summary>
        /// OPEN is 0, the default, so mState reads OPEN until Awake runs.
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
    /// 閉じた時に表示するオブジェクト
    /// </summary>
    public GameObject closeObject;

    public SEList openSE;
    public SEList closeSE;

    #endregion
#region Protected Paramevters

    State mState;
    #endregion

    #region Protected Functions

    protected State getState()
    {
        return mState;
    }

    #endregion

    #region Public Functions

    public bool isOpen()
    {
        if (getState() == State.OPEN)
        {
            return true;
        }
        return false;
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        mState = State.CLOSE;
        close();
    }

    protected void playOpenSE()
    {
        playSE(openSE);
    }

    protected void playCloseSE()
    {
        playSE(closeSE);
    }

    [ContextMenu("OPEN")]
    protected void open()
    {
        // The parameterless forms never play a sound, so calls from Awake or the context menu stay
        // silent.
        open(false);    
    }

    protected void open(bool iPlaySE)
    {
        if (iPlaySE)
        {
            playOpenSE();
        }

        mState = State.OPEN;
        // Each object is null-checked, so a gimmick may have only one of the two looks.
        if (openObject != null)
        {
            openObject.SetActive(true);
        }
        if (closeObject != null)
        {
            closeObject.SetActive(false);
        }
    }
    [ContextMenu("CLOSE")]
    protected void close()
    {
        close(false);
    }
    protected void close(bool iPlaySE)
    {
        if (iPlaySE)
        {
            playCloseSE();
        }

        mState = State.CLOSE;
        if(openObject != null)
        {
            openObject.SetActive(false);
        }
        if (closeObject != null)
        {
            closeObject.SetActive(true);
        }
    }
}
