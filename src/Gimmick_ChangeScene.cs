using UnityEngine;

/// <summary>
/// シーン遷移ギミッククラス
/// </summary>
public class Gimmick_ChangeScene : GimmickController_Base
{

    #region Public Property

    /// <summary>
    /// 遷移するシーン
    /// </summary>
    public Scene changeScene;

    #endregion

    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);
        // Every tap changes the scene, with no condition.
        SceneManager.GetInstance().changeScene(changeScene);
    }

    #endregion

}
