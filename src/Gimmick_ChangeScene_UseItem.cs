/*
 * A scene-change gimmick guarded by a key item: a tap moves to changeScene only while the item
 * named by keyItemStringID is selected in the slot menu.
 */
using UnityEngine;


/// <summary>
/// アイテムを使用してシーン移動するギミッククラス
/// </summary>
public class Gimmick_ChangeScene_UseItem : GimmickController_Base
{
    #region Public Property

    /// <summary>
    /// 遷移するシーン
    /// </summary>
    public Scene changeScene;

    /// <summary>
    /// 鍵アイテムのID
    /// </summary>
    public string keyItemStringID;

    #endregion

    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        base.Tapped(iTapBehaviour);

        // Passing false means no use call is made, so every tap with the key selected changes the
        // scene.
        if (mGimmickManager.isSelectedKeyItem(keyItemStringID, false))
        {
            SceneManager.GetInstance().changeScene(changeScene);
        }
    }

    #endregion


}
