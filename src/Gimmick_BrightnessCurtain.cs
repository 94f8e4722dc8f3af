/*
 * An item-use gimmick that, after the base tap handling, tells the brightness manager to refresh
 * its state. The manager is fetched in Awake, so Tapped relies on Awake having run first.
 */
using UnityEngine;

/// <summary>
/// 明るさ調整クラス
/// </summary>
public class Gimmick_BrightnessCurtain : Gimmick_UseItem
{
    // 明るさ調整クラス
    BrightnessManager mBrightnessManager;

    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);
        mBrightnessManager.updateState();
    }

    #endregion

    protected override void Awake()
    {
        base.Awake();
        mBrightnessManager = BrightnessManager.GetInstance();
    }

}
