/*
 * A light switch built on the tap open/close toggle: Awake sets its look from the brightness
 * manager's light flag, and each tap writes the new open state back as the light state and asks
 * the manager to refresh.
 */
using UnityEngine;

/// <summary>
/// 所謂LightButtonってやつです
/// </summary>
public class Gimmick_LightButton : Gimmick_TappedOpenClose
{
    BrightnessManager mBrightnessManager;

    #region Public Functions

    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);
        mBrightnessManager.setLight(isOpen());
        mBrightnessManager.updateState();
    }
    #endregion

    protected override void Awake()
    {
        base.Awake();
        mBrightnessManager = BrightnessManager.GetInstance();
        if (mBrightnessManager.isLight())
        {
            open();
        }
        else
        {
            close();
        }
    }
}
