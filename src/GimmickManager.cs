/*
 * Keeps a registry of gimmick controllers keyed by each controller's own ID, and answers key-item
 * checks against the item slot menu. addRegister and removeRegister change the registry.
 * updateActiveGimmickControllers then hands a finished gimmick to every registered controller's
 * onOtherGimmickUpdate. Key-item checks find an item by its string or integer ID through the Items
 * instance and ask the slot menu whether that item is the selected one. Initialize must run before
 * any of these calls, because it creates the registry and fetches Items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ギミック管理クラス
/// </summary>
public class GimmickManager : SingletonMonoBehaviour<GimmickManager>
{
    /// <summary>
    /// A concrete closed type over the generic identifiable dictionary, marked Serializable, that
    /// maps int IDs to controllers.
    /// </summary>
    [Serializable]
    class GimmickControllerDictionay : IIdentifiableDictionary<int, GimmickController_Base>
    {
        public GimmickControllerDictionay(GimmickController_Base iGimmickController, int iInvalID) : base(iGimmickController, iInvalID) { }
    }

    /// <summary>
    /// The registry of controllers by ID. It is created in Initialize and stays null until then.
    /// </summary>
    GimmickControllerDictionay mGimmickControllers;
    /// <summary>
    /// This is looked up on the first key-item check rather than in Initialize.
    /// </summary>
    Menu_ItemSlot mMenu_ItemSlot;
    Items mItems;
    Gimmick mGimmicks;

    #region Public Functions

    /// <summary>
    /// 鍵アイテムがIDで選ばれているかどうか
    /// </summary>
    /// <param name="iKeyItemStringID">鍵アイテムID</param>
    /// <returns>判定結果</returns>
    public bool isSelectedKeyItem(string iKeyItemStringID, bool iIsKeyItemDelete)
    {
        return isSelectedKeyItem(mItems.GetItem(iKeyItemStringID), iIsKeyItemDelete);
    }

    /// <summary>
    /// 鍵アイテムがIDで選ばれているかどうか
    /// </summary>
    /// <param name="iKeyItemID">鍵アイテムID</param>
    /// <returns>判定結果</returns>
    public bool isSelectedKeyItem(int iKeyItemID, bool iIsKeyItemDelete)
    {
        return isSelectedKeyItem(mItems.GetItem(iKeyItemID), iIsKeyItemDelete);
    }

    /// <summary>
    /// 鍵アイテムが選ばれているかどうか
    /// </summary>
    /// <param name="iKeyItem">鍵アイテム</param>
    /// <returns>判定結果</returns>
    public bool isSelectedKeyItem(Item iKeyItem, bool iIsKeyItemDelete)
    {
        // An item that is not selected in the slot fails the check before any use call is made,
        // whatever the delete flag says.
        if (!isMenuItemSlotSelectedItem(iKeyItem))
        {
            return false;
        }

        // With the delete flag on, the slot's use call decides whether the key check passes; with it
        // off the selected item is kept.
        return !iIsKeyItemDelete || mMenu_ItemSlot.useSelectItem();
    }

    #endregion

    /// <summary>
    /// アイテムスロットで選ばれているアイテムかどうかを返す
    /// </summary>
    /// <param name="iItem">アイテム</param>
    /// <returns>判定結果</returns>
    private bool isMenuItemSlotSelectedItem(Item iItem)
    {
        // The slot menu is fetched the first time a check runs and then reused.
        if (!mMenu_ItemSlot)
        {
            mMenu_ItemSlot = Menu_ItemSlot.getInstamce();
        }
        return mMenu_ItemSlot.isSelectedItem(iItem);
    }

    /// <summary>
    /// GimmickController取得関数
    /// </summary>
    /// <param name="iID">ID</param>
    /// <returns>GimmickController</returns>
    public GimmickController_Base getGimmickController(int iID)
    {
        return mGimmickControllers.Get(iID);
    }

    /// <summary>
    /// Controller追加関数
    /// </summary>
    /// <param name="iGimmickController">GimmickController</param>
    public void addRegister(GimmickController_Base iGimmickController)
    {
        int lKey = iGimmickController.getID();

        // A duplicate ID is logged and ignored, so the controller that registered first keeps the
        // ID.
        if (mGimmickControllers.ContainsKey(iGimmickController.getID()))
        {
            Debug.Log("Add Resigiter Key[" + lKey + "] is already exists.");
            return;
        }
        mGimmickControllers.Add(lKey, iGimmickController);
    }

    /// <summary>
    /// Controller削除関数
    /// </summary>
    /// <param name="iGimmickController">GimmickController</param>
    public void removeRegister(GimmickController_Base iGimmickController)
    {
        removeRegister(iGimmickController.getID());
    }

    /// <summary>
    /// Controller削除関数
    /// </summary>
    /// <param name="iKey">ID</param>
    public void removeRegister(int iKey)
    {
        // Removing an ID that is not registered only logs a message; the registry is left
        // unchanged.
        if (!mGimmickControllers.ContainsKey(iKey))
        {
            Debug.Log("Remove Register Key[" + iKey + "] is not found.");
            return;
        }
        mGimmickControllers.Remove(iKey);
    }

    public void updateActiveGimmickControllers(Gimmick iFinishedGimmick)
    {
        // The loop runs over a snapshot of the values, so registrations changed by a callback do
        // not alter this pass.
        GimmickController_Base[] lControllers = new GimmickController_Base[mGimmickControllers.Count];
        mGimmickControllers.Values.CopyTo(lControllers, 0);

        // The snapshot is walked from its last element to its first.
        for (int i = lControllers.Length - 1; i >= 0; i--)
        {
            lControllers[i].onOtherGimmickUpdate(iFinishedGimmick);
        }
    }

    protected override void Initialize()
    {
        // The null and 0 go to the dictionary base as its invalid controller and invalid ID.
        mGimmickControllers = new GimmickControllerDictionay(null, 0);
        mItems = Items.GetInstance();
    }
}
