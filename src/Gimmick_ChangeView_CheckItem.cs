/*
 * A view-change gimmick that gates the transition on a key item until that item has been used.
 * While the item is unused, a tap goes on only if the item is selected, using it up when
 * isUseItemDelete is set; otherwise the tap shows tappedComment and stops. Once the item counts as
 * used, taps go straight to the base view change.
 */
using UnityEngine;

/// <summary>
/// ビューを切り替えて、アイテムとのチェックをするギミッククラス
/// </summary>
public class Gimmick_ChangeView_CheckItem : Gimmick_ChangeView
{
    public int keyItemID;
    public string tappedComment;
    public string itemUseComment;
    Item mKeyItem;
    public bool isUseItemDelete = true;
    #region Public Functions

    /// <summary>
    /// Tapped関数
    /// </summary>
    /// <param name="iTapBehaviour">TapBehaviour</param>
    public override void Tapped(TapBehaviour iTapBehaviour)
    {
        // Fills in the base's manager reference if it is still unset, before the key check needs
        // it.
        if (!mGimmickManager)
        {
            mGimmickManager = GimmickManager.GetInstance();
        }

        if (!mKeyItem.isUsed())
        {
            // 鍵アイテムを選択されているか
            if (!mGimmickManager.isSelectedKeyItem(keyItemID, isUseItemDelete))
            {
                // An empty tappedComment shows no window, but the tap still stops here without
                // changing the view.
                if (tappedComment != string.Empty)
                {
                    UIWindowManager.GetInstance().openTextWindow(gameObject, tappedComment);
                }
                return;
            }
            // A null or empty use comment shows no window, and the view still changes.
            if (!string.IsNullOrEmpty(itemUseComment))
            {
                UIWindowManager.GetInstance().openTextWindow(gameObject, itemUseComment);
            }
        }

        base.Tapped(iTapBehaviour);
    }

    #endregion

    protected override void Awake()
    {
        base.Awake();
        mKeyItem = Items.GetInstance().GetItem(keyItemID);
    }

}
