/*
 * A panel puzzle: when onInputPanel runs and every PanelSwitch in panelSwitchs reports switched
 * on, it marks this gimmick finished, closes the subview and plays the drawer-opening sound.
 */
using UnityEngine;

/// <summary>
/// パズル入力するやつです。
/// </summary>
public class Gimmick_Entrance : GimmickController_Base
{
    public PanelSwitch[] panelSwitchs;

    #region Public Functions

    public override void OnButtonActionHandler(TapBehaviour iTapBehaviour)
  {
    base.OnButtonActionHandler(iTapBehaviour);
  }

  /// <summary>
  /// 入力された時
  /// </summary>
  public void onInputPanel()
  {
    if(!isAnsewer())
    {
      return;
    }
    Gimmicks.GetInstance().GetGimmick(id).setFinish(true);
    ViewerManager.GetInstance().closeSubView();
    playSE(SEList.OPEN_DRAWER);
  }
  #endregion

  /// <summary>
  /// 回答が合ってるかどうか
  /// </summary>
  /// <returns></returns>
  private bool isAnsewer()
  {
    // Any switch that is off fails the answer; an empty array counts as solved.
    foreach ( var lPanelSwitch in panelSwitchs )
    {
      if( !lPanelSwitch.isSwitch() )
      {
        return false;
      }
    }

    return true;
  }
}
