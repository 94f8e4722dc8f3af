/*
 * A colour-panel slot puzzle. Tapping the empty slot places the inventory's selected panel in it.
 * Tapping it while it holds a primary colour mixes the selected primary into a secondary colour,
 * and tapping a mixed panel hands it back to the inventory. Pressing the button lights the lamp
 * and notifies the entrance gimmick only when the held panel's ID matches correctColor. Because
 * the lamp stays lit, later presses are ignored. The held panel and the lamp state are stored
 * under a key built from correctColor, so two switches with the same colour share one record.
 */
using UnityEngine;
using BR;
using SaveData = SharedWisePreference;

/**
 * パネル式スイッチ
 */
public class PanelSwitch : BRMenu, ISaveLoad
{
	/// <summary>
	/// Prefix joined with the correctColor enum name (for example PANEL_SWITCH_RED) to give each
	/// colour its own save key.
	/// </summary>
	private const string SAVE_KEY_FORMAT = "PANEL_SWITCH_";
	/// <summary>
	/// Resources folder prefix: a panel's string ID is appended to find its prefab, for example
	/// Gimmicks/Panels/Panel_Blue.
	/// </summary>
	private const string PANEL_RESOUCE_PATH_FORMAT = "Gimmicks/Panels/";
	/// <summary>
	/// Item string IDs: blue, red and yellow are the primaries that can be mixed, and green, orange
	/// and purple are the results.
	/// </summary>
	private const string PANEL_ID_BLUE = "Panel_Blue";
	private const string PANEL_ID_RED = "Panel_Red";
	private const string PANEL_ID_YELLOW = "Panel_Yellow";
	private const string PANEL_ID_GREEN = "Panel_Green";
	private const string PANEL_ID_ORANGE = "Panel_Orange";
	private const string PANEL_ID_PURPLE = "Panel_Purple";

	public Switch lampSwitch;
	public Transform panelLocator;
	public PanelColor correctColor;
	public Gimmick_Entrance gimmiickEntrance;
	public SEList inputSE;

	/// <summary>
	/// Item currently shown in the slot, or null when empty; isCorrect compares its ID and save
	/// writes it.
	/// </summary>
	private Item mInputedPanel;
	private Menu_ItemSlot mMenu_ItemSlot;

#region パブリックメソッド

	/**
	 * セーブ
	 */
	void ISaveLoad.save(SaveData iSaveData)
	{
		// The key must be built the same way in save, load, Awake and OnDestroy so that each one
		// addresses the same record.
		string key = SAVE_KEY_FORMAT + correctColor;

		iSaveData.set(key, "lampSwitch", this.lampSwitch.isSwitch());

		if (mInputedPanel == null) {
			// An empty slot is written as an empty string.
			iSaveData.set(key, "mInputedPanel", string.Empty);
		} else {
			iSaveData.set(key, "mInputedPanel", this.mInputedPanel.getStringID());
		}
	}

	/**
	 * ロード
	 */
	void ISaveLoad.load(SaveData iSaveData)
	{
		string key = SAVE_KEY_FORMAT + correctColor;

		this.lampSwitch.setSwitch(iSaveData.get(key, "lampSwitch", false));
		// The stored ID goes through setPanel, which ignores null and non-panel items, so an ID
		// that resolves to no panel leaves the slot as it is; setPanel also calls removeItem on
		// the item slot for a restored panel.
		this.setPanel(SingletonMonoBehaviour<Items>.GetInstance().GetItem(iSaveData.get(key, "mInputedPanel", string.Empty)));
	}

	/**
	 * スイッチのセット状態を返す
	 */
	public bool isSwitch()
	{
		return this.lampSwitch.isSwitch();
	}

	/// <summary>
	/// Dispatches by the tapped button's GameObject name: "Button" tries to submit the panel and
	/// "TapPanelRange" handles the slot; any other name gets only the base handling.
	/// </summary>
	public override void OnButtonActionHandler(BRMenuButton iButton)
	{
		base.OnButtonActionHandler(iButton);

		if (iButton.name == "Button")
		{
			this.inputButtonAction();
		}
		else if (iButton.name == "TapPanelRange")
		{
			this.inputPanel();
		}
	}


#endregion パブリックメソッド

#region プライベートメソッド
	/**
	 * パネルをセット
	 */
	private void inputPanel()
	{
		// A mixed panel can't be mixed further, so tapping while one is held gives it back
		// instead.
		if (this.isMixedPanel())
		{
			this.returnPanel();
			return;
		}

		// With an empty slot the selection is placed; otherwise the selection is mixed with the
		// held primary.
		if (this.mInputedPanel == null)
		{
			this.setPanel();
		}
		else
		{
			this.inputMixPanel();
		}

	}
	/**  
	 * パネルを混ぜた物をセットする
	 */
	private void inputMixPanel() {
		this.inputMixPanel(this.mMenu_ItemSlot.getSelectedItem());
	}

	/**  
	 * パネルを混ぜた物をセットする
	 */
	private void inputMixPanel(Item iItem) {
		// Tapping with nothing selected gives the held panel back.
		if (iItem == null)
		{
			this.returnPanel();
			return;
		}

		// Only primaries reach here, because mixed panels are turned away in inputPanel and
		// setPanel accepts panel IDs only. Blue with yellow gives green, blue with red gives
		// purple, and red with yellow gives orange, in either order. Any other pairing, including
		// the same colour twice, returns the held panel.
		switch(this.mInputedPanel.getStringID())
		{
			case PanelSwitch.PANEL_ID_BLUE :
				if(iItem.getStringID() == PanelSwitch.PANEL_ID_YELLOW )
				{
					this.setPanel(PANEL_ID_GREEN);
					// setPanel has replaced the held primary and its prefab with the mix; the
					// second primary is then taken out of the inventory.
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else if(iItem.getStringID() == PanelSwitch.PANEL_ID_RED)
				{
					this.setPanel(PANEL_ID_PURPLE);
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else
				{
					this.returnPanel();
				}
				break;
			
			case PanelSwitch.PANEL_ID_RED :
				if(iItem.getStringID() == PanelSwitch.PANEL_ID_BLUE )
				{
					this.setPanel(PANEL_ID_PURPLE);
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else if(iItem.getStringID() == PanelSwitch.PANEL_ID_YELLOW)
				{
					this.setPanel(PANEL_ID_ORANGE);
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else
				{
					this.returnPanel();
				}
				break;
			
			case PanelSwitch.PANEL_ID_YELLOW :
				if(iItem.getStringID() == PanelSwitch.PANEL_ID_BLUE )
				{
					this.setPanel(PANEL_ID_GREEN);
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else if(iItem.getStringID() == PanelSwitch.PANEL_ID_RED)
				{
					this.setPanel(PANEL_ID_ORANGE);
					this.mMenu_ItemSlot.removeItem(iItem);
				}
				else
				{
					this.returnPanel();
				}
				break;
		}
	}

	/**
	 * 現在挿入されているパネルが単一のパネルならtrue
	 */
	private bool isUnMixedPanel()
	{
		return this.isUnMixedPanel(this.mInputedPanel);
	}

	/**
	 * 現在挿入されているパネルが単一のパネルならtrue
	 */
	private bool isUnMixedPanel(Item iItem)
	{
		if (iItem == null)
		{
			return false;
		}

		switch (this.mInputedPanel.getStringID())
		{
			case PanelSwitch.PANEL_ID_BLUE:
			case PanelSwitch.PANEL_ID_RED:
			case PanelSwitch.PANEL_ID_YELLOW:
				return true;

			default:
				return false;
		}
	}

	/**
	 * 現在挿入されているパネルが混ぜたパネルならtrue
	 */
	private bool isMixedPanel()
	{
		if (this.mInputedPanel == null)
		{
			return false;
		}

		// True only for green, orange or purple.
		switch (this.mInputedPanel.getStringID())
		{
			case PanelSwitch.PANEL_ID_GREEN:
			case PanelSwitch.PANEL_ID_ORANGE:
			case PanelSwitch.PANEL_ID_PURPLE:
				return true;

			default:
				return false;
		}
	}

	/**
	 * 入力ボタンが押された時の動作
	 */
	private void inputButtonAction()
	{
		// The input sound plays on every press, even when the press is then ignored.
		SingletonMonoBehaviour<SoundManager>.GetInstance().PlaySE(SEList.NUMBER_INPUT);

		//すでに入力されていたらリターン
		if (this.lampSwitch.isSwitch() == true)
		{
			return;
		}

		//入力されている物が正解のパネルじゃなかったらリターン
		if (this.isCorrect() == false)
		{
			return;
		}

		//ランプを点灯させる
		this.lampSwitch.setON();

		//入り口のスイッチを入力
		this.gimmiickEntrance.onInputPanel();

	}

	/**
	 * 選択されているものをパネルをセットする
	 */
	private void setPanel()
	{
		// With nothing selected, setPanel(Item) receives null and does nothing.
		this.setPanel(this.mMenu_ItemSlot.getSelectedItem());
	}

	/**
	 * 選択されているものをパネルをセットする
	 */
	private void setPanel(string iItemID)
	{
		this.setPanel(SingletonMonoBehaviour<Items>.GetInstance().GetItem(iItemID));
	}

	/**
	 * 選択されているものをパネルをセットする
	 */
	private void setPanel(Item iItem)
	{

		// Null and non-panel items are rejected and the slot is left unchanged.
		if (isPanel(iItem) == false)
		{
			return;
		}

		// Only one panel prefab is kept under the locator, so the previous one (for example the
		// primary being mixed) is destroyed first.
		if (this.panelLocator.childCount > 0 )
		{
			Destroy(this.panelLocator.GetChild(0).gameObject);
		}

		// The previous item is overwritten, not returned to the inventory; this is how the first
		// primary is used up when mixing.
		this.mInputedPanel = iItem;

		this.mMenu_ItemSlot.removeItem(iItem);
		this.mMenu_ItemSlot.releaseSelectSlot();

		//リソースを読み込む
		string path = PanelSwitch.PANEL_RESOUCE_PATH_FORMAT + this.mInputedPanel.getStringID();
		// The prefab path comes from the item's ID, for example Panel_Orange loads
		// Gimmicks/Panels/Panel_Orange.
		Transform resource = Resources.Load<Transform>(path);

		//リソースからゲームオブジェクトを追加する
		Transform newPanelObject = Instantiate(resource) as Transform;
		// After parenting, the local position is zeroed so that the panel sits exactly on the
		// locator.
		newPanelObject.parent = this.panelLocator;
		newPanelObject.localPosition = Vector3.zero;

		//リソースを破棄する
		resource = null;
		Resources.UnloadAsset(resource);

	}

	/**
	 * 挿入しようとしたパネルを返す
	 */
	private void returnPanel()
	{
		// The held panel goes back to the inventory and the item window opens for it at this
		// switch's position; then the slot is emptied and its prefab destroyed.
		this.mMenu_ItemSlot.addItem(this.mInputedPanel);
		SingletonMonoBehaviour<UIWindowManager>.GetInstance().openItemWindow(base.gameObject, this.transform.position, this.mInputedPanel);
		this.mInputedPanel = null;

		Destroy(this.panelLocator.GetChild(0).gameObject);
	}

	/**
	 * 挿入できるアイテムでtrueを返す
	 */
	private bool isPanel(Item iItem)
	{
		if (iItem == null)
		{
			return false;
		}

		switch (iItem.getStringID())
		{
			case PanelSwitch.PANEL_ID_BLUE:
			case PanelSwitch.PANEL_ID_RED:
			case PanelSwitch.PANEL_ID_YELLOW:
			case PanelSwitch.PANEL_ID_GREEN:
			case PanelSwitch.PANEL_ID_ORANGE:
			case PanelSwitch.PANEL_ID_PURPLE:
				return true;

			default:
				return false;
		}
	}

	/**
	 * 正解のパネルが入力されていたらtrue
	 */
	private bool isCorrect()
	{
		if (this.mInputedPanel == null)
		{
			return false;
		}

		string correctPanelID = string.Empty;
		switch (this.correctColor)
		{
			case PanelColor.YELLOW:
				correctPanelID = PANEL_ID_YELLOW;
				break;
			case PanelColor.RED:
				correctPanelID = PANEL_ID_RED;
				break;
			case PanelColor.GREEN:
				correctPanelID = PANEL_ID_GREEN;
				break;
			case PanelColor.BLUE:
				correctPanelID = PANEL_ID_BLUE;
				break;
			case PanelColor.ORANGE:
				correctPanelID = PANEL_ID_ORANGE;
				break;
			case PanelColor.PURPLE:
				correctPanelID = PANEL_ID_PURPLE;
				break;
		}

		if (this.mInputedPanel.getStringID() == correctPanelID)
		{
			return true;

		}
		return false;
	}

	private void Awake()
	{
		// The item slot is fetched before loading because ISaveLoad.load calls setPanel, which
		// uses it.
		this.mMenu_ItemSlot = Menu_ItemSlot.getInstamce();
		string key = SAVE_KEY_FORMAT + this.correctColor;

		SingletonMonoBehaviour<SaveData>.GetInstance().addRegister(key, this);
		SingletonMonoBehaviour<SaveData>.GetInstance().load(key);
	}

	private void OnDestroy()
	{
		SaveData saveData = SingletonMonoBehaviour<SaveData>.GetInstance();
		// UnityEngine.Object's bool conversion gives false for a missing or destroyed store, and
		// then saving is skipped.
		if (saveData == false)
		{
			return;
		}

		string key = SAVE_KEY_FORMAT + this.correctColor;

		// Saving runs before unregistering, while this switch is still registered.
		saveData.save();
		saveData.removeRegister(key);

	}
#endregion プライベートメソッド
}
