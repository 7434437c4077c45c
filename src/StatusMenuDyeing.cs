/*
 * Drives the status screen's dyeing flow for the equipment slot selected in the shared context.
 * OpenDyeingMenu records the slot's current sub-color as both previous and current color and shows
 * a list of dyeing items. Selecting an item previews its color on the model, and confirming it
 * opens a one-item trade dialog. An OK sends an item-use request, and the inventory response
 * handler then commits the color to the item and the avatar data and sends the customization.
 * Colors flow through the context's previous and current fields: preview changes only the current
 * one, and cancel paths copy the previous one back onto the model.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ステータス画面の染色管理クラス
	/// </summary>
	public class StatusMenuDyeing {
		private enum StateId {
			Null,
			UpdateDyeingItemList,	// 戻す染色用アイテム一覧で操作中
			DyeingTrade,			// 戻す染色用アイテム取引中
			WaitDyeingItemUseInventory,	// 戻す染色用アイテム使用結果待ち
		}
		
		private UIControllableObserver _uiObserver;
		private LegacyUICreator _uiCreator;
		
		private StatusMenuMain		_menuMain;

		private StatusMenuContext	_menuContext;

		private StatusMenuUI		_menuUi;

		/// <summary>
		/// Advanced by Update only in the list and trade states; WaitDyeingItemUseInventory is left
		/// only through OnRecvInventoryUpdateEventForItemUse.
		/// </summary>
		private StateId				_stateId;

		/// <summary>
		/// The item picked in the list, kept so the trade OK can both apply its color and send its
		/// unique id.
		/// </summary>
		private UIItemListData		_dyeingItemData;

		/// <summary>
		/// When false, UpdateDyeingModel leaves the model unchanged, so previews and restores only
		/// change the stored colors.
		/// </summary>
		private bool				_visibleEquipItem;
		
		public StatusMenuDyeing(UICanvas uiCanvas, LegacyUICreator uiCreator, UIControllableObserver uiObserver, StatusMenuMain menuMain, StatusMenuContext menuContext, StatusMenuUI menuUi)
		{
			_uiObserver = uiObserver;
			_uiCreator  = uiCreator;
			_menuMain   = menuMain;
			_menuContext= menuContext;
			_menuUi		= menuUi;
		}
		
		// 画面が遷移した
		public bool IsFinished()
		{
			// Finished when the list was never created or its window is no longer active, e.g.
			// after the close animation.
			return _menuUi.uiItemList == null || _menuUi.uiItemList.IsActive()==false;
		}
		
		/// <summary>
		/// 状態遷移
		/// </summary>
		private void SetState(StateId state)
		{
			_stateId = state;
		}
		
		/// <summary>
		/// 更新
		/// </summary>
		public void Update()
		{
			// Null and WaitDyeingItemUseInventory need no polling, so they fall to default.
			switch (_stateId) {
			case StateId.UpdateDyeingItemList:
				StateUpdateDyeingItemList();
				break;
			case StateId.DyeingTrade:
				StateDyeingTrade();
				break;
			default:
				break;
			}
		}
		
		
		/// <summary>
		/// 染色アイテム一覧の更新
		/// </summary>
		private void StateUpdateDyeingItemList() {
			// Closing the list first puts the model back to the color it had on opening, then
			// shows the common UI again; the list still gets this frame's Update.
			if (_menuUi.uiItemList.GetPushedFlagCloseButton()){
				SoundManager.PlaySE(1001);
				RestoreDyeing();
				CloseDyeingMenu();
			}
			_menuUi.uiItemList.Update();
		}
		
		
		/// <summary>
		/// 染色アイテムトレードの更新
		/// </summary>
		private void StateDyeingTrade() {
			UIFieldTrade.BUTTON_RESULT result = _menuUi.uiTradeMenu.getResult();
			// NONE means the dialog is still waiting for a button; any other result dismisses it
			// immediately.
			if (result != UIFieldTrade.BUTTON_RESULT.NONE) {
				_menuUi.uiTradeMenu.setSuspendImmediately();
				
				if (result == UIFieldTrade.BUTTON_RESULT.OK) {
					ChangeDyeingColor(_dyeingItemData);	// スタック0になる前に染色処理を実行する
					
					_menuContext.fieldContext.sendBuffer.SendItemUseInventoryForStatus(
						_menuContext.saveData.GetLeader().id,
						_dyeingItemData.uniqueData.uniqueId);

					_menuContext.fieldContext.connectingIcon.Show();
					
					SetState(StateId.WaitDyeingItemUseInventory);
					// Input stays disabled while waiting for the server; the response handler turns
					// it back on.
					_uiObserver.setEnableControl(false);
				}
				else {
					// Declining the trade returns to the list without restoring, so the previewed
					// color stays on the model.
					SetState(StateId.UpdateDyeingItemList);
				}
			}
		}


		/// <summary>
		/// 染料カラーの初期化
		/// </summary>
		private void InitDyeingColor(int subColorIndex)
		{
			// Indexes the equipped data by the selected slot, so selectPartsIndex must be a valid
			// slot with unique data before the menu opens.
			int id = _menuContext.selectPartsIndex;
			EquippedData[] equippedDatas = _menuMain.GetEquippedDatas();
			UniqueItemData uniqueItemData = equippedDatas[id].uniqueData;
			
			// Previous and current start equal, so RestoreDyeing and the deselection handler do
			// nothing until a preview changes the current color.
			_menuContext.currentDyeingIndex	= subColorIndex;
			_menuContext.prevDyeingColor	= uniqueItemData.dyeingColors[subColorIndex];
			_menuContext.currentDyeingColor	= uniqueItemData.dyeingColors[subColorIndex];
		}

		/// <summary>
		/// 染料カラーを戻す
		/// </summary>
		private void RestoreDyeing()
		{
			// 元に戻す
			if (_menuContext.prevDyeingColor != _menuContext.currentDyeingColor) {
				UpdateDyeingModel(_menuContext.prevDyeingColor);
				_menuContext.currentDyeingColor = _menuContext.prevDyeingColor;
			}
		}

		/// <summary>
		///  染色メニューを開く
		/// </summary>
		public void OpenDyeingMenu(bool visibleEquipItem, int subColorIndex)
		{
			// The list is created and wired to the three pointer callbacks only once, then reused
			// on later openings.
			if (_menuUi.uiItemList == null) {
				// 戻す染色用のアイテム一覧リスト
				_menuUi.uiItemList = new LegacyUIItemList(
					UICanvasManager.getInstance().getCanvas ((int)UICanvasManager.CanvasType.ITEM_LIST),
					_menuContext.message,
					_menuContext.masterDatas,
					_menuContext.saveData,
					_menuContext.userData.inventory, 
					_menuContext.mapManager,
					_uiCreator);
				_menuUi.uiItemList.SetAnchor (RectTransformAnchor.RightMiddle);
				_menuUi.uiItemList.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
				_menuUi.uiItemList.pointerUpDeselectionCallBack = OnPointerUpHaveDyeingItemListDeselection;
				_menuUi.uiItemList.pointerUpSelectedCallBack = OnPointerUpHaveDyeingItemButtonSelect;
				_menuUi.uiItemList.pointerUpCallBack = OnPointerUpHaveDyeingItem;
				_menuUi.uiItemList.SetSelectable(true);
				_menuUi.uiItemList.SetBackButtonActive (true);
				
				_menuUi.LocateObjects ();
			}
			
			// Everything from here runs on each opening, resetting the visibility flag, colors and
			// list contents.
			_visibleEquipItem = visibleEquipItem;

			// 染料の初期化
			InitDyeingColor(subColorIndex);
			
			LegacyUIItemList.ListType type = LegacyUIItemList.ListType.DyeingItem;
			_menuUi.uiItemList.UpdateItemList(type,GlobalData.gameConfigData);
			
			// 状態
			_menuUi.SetEnableControlCommonUI(false);
			
			if (_menuUi.uiEquipStatusMenu != null) {
				_menuUi.uiEquipStatusMenu.SetActive(false);
			}
			
			// アニメーション再生
			if (_menuUi.uiItemList.IsActive() == false) {
				_menuUi.uiItemList.StartOpenAnimation();
			}
			
			SetState(StateId.UpdateDyeingItemList);
		}
		
		/// <summary>
		/// 染色メニューを閉じる
		/// </summary>
		public void CloseDyeingMenu()
		{
			// Undoes what OpenDyeingMenu hid or disabled; the state is left unchanged.
			_menuUi.SetEnableControlCommonUI(true);
			if (_menuUi.uiEquipStatusMenu != null) {
				_menuUi.uiEquipStatusMenu.SetActive(true);
			}
			
			// アニメーション再生
			if (_menuUi.uiItemList != null && _menuUi.uiItemList.IsActive()== true) {
				_menuUi.uiItemList.StartCloseAnimation();
			}
		}


		/// <summary>
		/// 染料カラーの適用
		/// </summary>
		private void UpdateDyeingModel(Color color)
		{
			if (_visibleEquipItem == false) {
				return;
			}
			
			// The context slot index is cast to EquipsIndex, and currentDyeingIndex picks the
			// sub-color within that slot's model.
			EquipsIndex		equipIndex = (EquipsIndex)_menuContext.selectPartsIndex;
			int				setIndex   = _menuContext.currentDyeingIndex;

			switch (equipIndex) {
			case EquipsIndex.Head:	// 頭部装備
				{
				// A head slot with an accessory model colors the accessory; without one, the
				// character's own head colors change instead.
				ModelAccessoryData accessory = _menuContext.currentCharacter.modelObject.GetHeadAccessory();
				if (accessory.model != null) {
					accessory.model.humanModelCustom.SetTopSubColor(setIndex, color);
				} else {
					_menuContext.currentCharacter.modelObject.humanModelCustom.SetHeadSubColor(setIndex, color);
				}
				}
				break;

			case EquipsIndex.Top:	// 上半身装備
				_menuContext.currentCharacter.modelObject.humanModelCustom.SetTopSubColor(setIndex, color);
				break;

			case EquipsIndex.Bottom:	// 下半身装備
				_menuContext.currentCharacter.modelObject.humanModelCustom.SetBottomSubColor(setIndex, color);
				break;

		 	case EquipsIndex.MainWeapon:	// メイン武器
				{
				// Weapon slots color the weapon model when one exists, otherwise the matching
				// hand, index 0 for the right and 1 for the left.
				ModelObject modelObject = _menuContext.currentCharacter.modelObject.GetWeapon(0).model;
				if (modelObject != null) {
					modelObject.humanModelCustom.SetTopSubColor(setIndex, color);
				} else {
					_menuContext.currentCharacter.modelObject.humanModelCustom.SetRightHandSubColor(setIndex, color);
				}
				}
				break;

			case EquipsIndex.SubWeapon:	// サブ武器
				{
				ModelObject modelObject = _menuContext.currentCharacter.modelObject.GetWeapon(1).model;
				if (modelObject != null) {
					modelObject.humanModelCustom.SetTopSubColor(setIndex, color);
				} else {
					_menuContext.currentCharacter.modelObject.humanModelCustom.SetLeftHandSubColor(setIndex, color);
				}
				}
				break;

			case EquipsIndex.Accessory1:	// 装飾品1
			case EquipsIndex.Accessory2:	// 装飾品2
			case EquipsIndex.Accessory3:	// 装飾品3
				{
				// Subtracting 5 turns the enum value into the accessory slot, e.g. a value of 6
				// gives slot 1; the response handler uses the same offset, so both must change
				// together.
				int accessoryIndex = (int)equipIndex - 5;
				_menuContext.currentCharacter.modelObject.GetAccessory(accessoryIndex).model.humanModelCustom.SetTopSubColor(setIndex, color);
				}
				break;

			// Sub equipment has no model color, so it falls here and nothing changes.
			default:	// サブ装備
				break;
			}
			
		}

		/// <summary>
		/// 染料カラーを変更する
		/// </summary>
		private void ChangeDyeingColor(UIItemListData itemListData)
		{
			ItemData    itemData = itemListData.masterData;
			
			// 対応したカラーパレットをデータテーブルから探す
			int colorPaletteID = itemData.itemEffects[0].value1;
			ColorPaletteData colorPaletteData = _menuContext.masterDatas.masterColorPaletteData.GetById(colorPaletteID);
			Color32 color;
			if (colorPaletteData == null) {
				// 染色、逆転染色以外は色情報を持ってないので、選択している武器から引っ張る
				int equipIndex = _menuContext.selectPartsIndex;
				EquippedData[] equippedDatas = _menuMain.GetEquippedDatas();
				UniqueItemData equippedUniqueItem = equippedDatas[equipIndex].uniqueData;
				ItemData equippedItemData = equippedUniqueItem.GetItemData(_menuContext.masterDatas);
				CharacterData senCara = _menuContext.saveData.GetCharacterData(_menuContext.currentCharacter.NetworkId);
				colorPaletteID = UpdateAvatarUtil.GetAvatarColorId(
					equippedItemData,
					equippedItemData.GetEquipDisplayId(senCara.humanAvatar.gender),
					_menuContext.masterDatas,
					_menuContext.currentDyeingIndex
				);
				// The fallback palette is looked up for the equipped item's display id for the
				// character's gender and the current sub-color index; if that also misses, the
				// default color is used.
				colorPaletteData = _menuContext.masterDatas.masterColorPaletteData.GetById(colorPaletteID);
				if (colorPaletteData != null) {
					color = colorPaletteData.color;
				} else {
					color = CharacterCustom.ColorsDefaultColor;
				}
			} else {
				color = colorPaletteData.color;
			}
					
			UpdateDyeingModel(color);
			// Only the current color changes, so the previous color remains available for a
			// restore.
			_menuContext.currentDyeingColor = color;
		}
		
		/// <summary>
		/// 染色アイテム一覧のフォーカス外し
		/// </summary>
		private void OnPointerUpHaveDyeingItemListDeselection(UIItemListData skillData, bool selected)
		{
			// Deselection restores only when the color was actually previewed; selecting again
			// does nothing here.
			if (selected == false) {
				SoundManager.PlaySE (1001);

				// 元に戻す
				if (_menuContext.prevDyeingColor != _menuContext.currentDyeingColor) {
					UpdateDyeingModel(_menuContext.prevDyeingColor);
					_menuContext.currentDyeingColor = _menuContext.prevDyeingColor;
				}
			}
		}
		
		/// <summary>
		/// 染色アイテム一覧のフォーカス選択中
		/// </summary>
		private void OnPointerUpHaveDyeingItemButtonSelect(UIItemListData itemListData)
		{
			SoundManager.PlaySE (1004);
			ChangeDyeingColor(itemListData);
		}
		
		/// <summary>
		/// 染色アイテム一覧の選択
		/// </summary>
		private void OnPointerUpHaveDyeingItem(UIItemListData itemListData, LegacyUIItemButton.PushedButtonType pushedButtonType)
		{
			SoundManager.PlaySE (1004);
			
			// The trade shows a single unit of the chosen item, built from its master id rather
			// than its unique id.
			TradeData tradeData = new TradeData ();
			tradeData.items = new UniqueItemData[1];
			
			UniqueItemData uniqueItemData = new UniqueItemData ();
			uniqueItemData.itemId = itemListData.masterData.id;
			uniqueItemData.stack = 1;
			tradeData.items [0] = uniqueItemData;
			
			// 染色に使用するアイテムは一つだけなので、arrayから選択するを利用できない
			_dyeingItemData = itemListData;
			
			// The trade dialog is created and registered on first use and resumed afterwards.
			if (_menuUi.uiTradeMenu == null) {
				_menuUi.uiTradeMenu = new UIFieldTrade (UICanvasManager.getInstance ().getCanvas ((int)UICanvasManager.CanvasType.TRADE_DIALOG), _menuContext.message, _menuContext.masterDatas);
				UIGlobal.uiManager.instantiateAndAdd(_menuUi.uiTradeMenu);
			} else {
				_menuUi.uiTradeMenu.resume();
			}
			
			_menuUi.uiTradeMenu.setTradeData (TradeType.ItemUse, null, tradeData);
			SetState (StateId.DyeingTrade);
		}	

		/// <summary>
		/// インベントリ情報更新
		/// </summary>
		public void OnRecvInventoryUpdateEventForItemUse(InventoryUpdateEvent packet)
		{
			// 使用結果がOKなら染色色を確定してサーバーに保存する
			if ((int)packet.responseCode == 0) {
				int	equipIndex = _menuContext.selectPartsIndex;
				EquippedData[] equippedDatas = _menuMain.GetEquippedDatas();
				UniqueItemData uniqueItemData = equippedDatas[equipIndex].uniqueData;
				int subColorIndex = _menuContext.currentDyeingIndex;
				
				// Writes the color into the equipped item's stored sub-color, which
				// InitDyeingColor reads on the next opening.
				uniqueItemData.dyeingColors[subColorIndex] = _menuContext.currentDyeingColor;
				
				CharacterData characterData = _menuContext.saveData.GetCharacterData(_menuContext.currentCharacter.NetworkId);
				HumanAvatarData avatarData = characterData.humanAvatar;
				
				switch ((EquipsIndex)equipIndex) {
				case EquipsIndex.Head:	// 頭部装備
					// Chooses the same head accessory and weapon model branches as
					// UpdateDyeingModel, so the saved avatar color lands where the preview was
					// drawn.
					ModelAccessoryData accessory = _menuContext.currentCharacter.modelObject.GetHeadAccessory();
					if (accessory.model != null) {
						avatarData.headAccessory.subColors[subColorIndex] = _menuContext.currentDyeingColor;
					} else {
						avatarData.headSubColors[subColorIndex] = _menuContext.currentDyeingColor;
					}
					break;
					
				case EquipsIndex.Top:	// 上半身装備
					avatarData.topSubColors[subColorIndex] = _menuContext.currentDyeingColor;
					break;
					
				case EquipsIndex.Bottom:	// 下半身装備
					avatarData.bottomSubColors[subColorIndex] = _menuContext.currentDyeingColor;
					break;
					
			 	case EquipsIndex.MainWeapon:	// メイン武器
					{
					ModelObject modelObject = _menuContext.currentCharacter.modelObject.GetWeapon(0).model;
					if (modelObject != null) {
						avatarData.mainWeapon.subColors[subColorIndex] = _menuContext.currentDyeingColor;
					} else {
						avatarData.rightHandSubColors[subColorIndex] = _menuContext.currentDyeingColor;
					}
					}
					break;
					
				case EquipsIndex.SubWeapon:	// サブ武器
					{
					ModelObject modelObject = _menuContext.currentCharacter.modelObject.GetWeapon(1).model;
					if (modelObject != null) {
						avatarData.subWeapon.subColors[subColorIndex] = _menuContext.currentDyeingColor;
					} else {
						avatarData.leftHandSubColors[subColorIndex] = _menuContext.currentDyeingColor;
					}
					}
					break;
					
				case EquipsIndex.Accessory1:	// 装飾品1
				case EquipsIndex.Accessory2:	// 装飾品2
				case EquipsIndex.Accessory3:	// 装飾品3
					{
					int accessoryIndex = equipIndex - 5;
					avatarData.accessories[accessoryIndex].subColors[subColorIndex] = _menuContext.currentDyeingColor;
					}
					break;
				}
				
				// The item is marked as customized before SendCustomize sends it to the server.
				uniqueItemData.SetCustomize();
				// サーバーへ保存する
				_menuContext.fieldContext.sendBuffer.SendCustomize(uniqueItemData);
				
				_menuUi.uiEquipItemListWindow.UpdateDyeing();
				
				// The state is not reset here, so Update stays idle until OpenDyeingMenu runs
				// again.
				CloseDyeingMenu();
			} else {
				SetState(StateId.UpdateDyeingItemList);
			}
			// Both outcomes hide the connecting icon and give input back, ending the wait begun in
			// StateDyeingTrade.
			_menuContext.fieldContext.connectingIcon.Hide();
			_uiObserver.setEnableControl(true);
		}
	}
}
