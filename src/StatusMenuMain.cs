using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ステータスメニュー (FieldState.StatusMenuMode): the party's status, equipment and avatar
	/// pages. The side panel picks the page (1 status, 2 equipment, 3 avatar); each page is an
	/// IStatusMenuState. The equipment rules every page shares live here: the pre-edit snapshot
	/// (UpdatePrevEquipItemData / RestoreEquipData), changing a slot (UpdateEquip, UpdateSubEquip,
	/// UpdateAvatarWeapon), recalculating the status, and sending the change to the server
	/// (SendEquipItemUpdate), whose reply (OnRecvEquipEvent) ends the wait.
	/// </summary>
	public class StatusMenuMain : ISidePanelMenu, UIControllableObserverListner, IScene
	{
		private enum StateId
		{
			None,
			Init,
			Update,
			WaitCommand,
			WaitEquipReply,
			Release,
		}

		//! サイドパネルのボタン (タグ).
		public enum MenuType
		{
			Status = 1,
			Equip = 2,
			Avatar = 3,
		}

		private StateId _stateId;
		private MenuType _menuType;

		private UICanvas _uiCanvas;
		private LegacyUICreator _uiCreator;
		private UIControllableObserver _uiObserver;

		private StatusMenuContext _menuContext;
		private StatusMenuUI _menuUi;

		private IStatusMenuState _currentState;
		private StatusMenuStateStatus _stateStatus;
		private StatusMenuStateEquip _stateEquip;

		//! 実行中のロードコマンド (null なら無し).
		private ICommand _command;

		//! 通常装備: 編集前の装備 (キャンセルで戻す先).
		private EquipData _prevEquipData = new EquipData(CharacterStatus.EquipMax);
		//! 変更前のステータス (差分表示用).
		private CharacterStatusParameter _prevParameter;

		public StatusMenuContext context { get { return _menuContext; } }
		public StatusMenuUI menuUi { get { return _menuUi; } }

		#region IScene

		/// <summary>
		/// 開始: the party's first member is shown on the status page.
		/// </summary>
		public void Start(FieldContext fieldContext, FieldMessageResource messageResource, LegacyUICreator uiCreator, MasterDatas masterDatas, SaveData saveData, UserData userData)
		{
			_uiCanvas = UICanvasManager.getInstance().getCanvas(14);
			_uiCreator = uiCreator;

			_menuContext = new StatusMenuContext();
			_menuContext.fieldContext = fieldContext;
			_menuContext.message = messageResource;
			_menuContext.characterManager = fieldContext.characterManager;
			_menuContext.masterDatas = masterDatas;
			_menuContext.saveData = saveData;
			_menuContext.userData = userData;
			_menuContext.gameConfigData = GlobalData.gameConfigData;
			_menuContext.authenticate = fieldContext.authenticate;
			_menuContext.mapManager = MapManager.GetInstance();
			_menuContext.updateAvatar = new UpdateAvatar();
			_menuContext.partsIndexes = new int[CharacterStatus.EquipMax];
			for (int i = 0; i < _menuContext.partsIndexes.Length; i++)
			{
				_menuContext.partsIndexes[i] = i;
			}
			_menuContext.itemListEquipType = ItemEquipType.Equip;
			_menuContext.playerStatus = saveData.GetCharacterStatus(saveData.GetPlayer().id);
			SetCurrentCharacter(0);

			PreCreateRootMenu();
			_stateId = StateId.Init;
		}

		public void Update()
		{
			switch (_stateId)
			{
			case StateId.Init:
				Init();
				break;
			case StateId.Update:
				StateUpdate();
				break;
			case StateId.WaitCommand:
				StateWaitCommand();
				break;
			case StateId.Release:
				StateRelease();
				break;
			}
		}

		public void Destroy()
		{
			Release();
		}

		public bool IsFinished()
		{
			return _stateId == StateId.None;
		}

		#endregion

		#region state

		private void Init()
		{
			_uiObserver = new UIControllableObserver(_uiCanvas, this);
			UIGlobal.uiManager.instantiateAndAdd(_uiObserver);

			_menuUi = new StatusMenuUI(_uiCanvas, _menuContext, _uiCreator);
			_menuUi.bg = new LegacyUIFullScreenMenuBG(_uiCanvas, _uiCreator);
			_menuUi.Init();
			_menuUi.characterLoadAndGesture.characterLoader = _menuContext.fieldContext.characterLoader;
			_menuUi.characterLoadAndGesture.canvasOrientation = _menuContext.fieldContext.canvasOrientation;
			_menuContext.visibleHeadButton = _menuUi.visibleHeadButton;

			_menuUi.uiEquipStatusMenu = new UIEquipStatusMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
			_menuUi.uiEquipPartsMenu = new UIEquipPartsMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);

			_stateStatus = new StatusMenuStateStatus(_uiCanvas, _uiCreator, _uiObserver, this, _menuContext, _menuUi);
			_stateEquip = new StatusMenuStateEquip(_uiCanvas, _uiCreator, _uiObserver, this, _menuContext, _menuUi);

			CalculateCharacterStatus();
			_menuContext.fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SetEnableControl(true);

			SelectMenu(MenuType.Status);
			_menuUi.LocateObjects();

			// The shown character's model is loaded (or only checked) before the page takes input.
			_menuUi.characterLoadAndGesture.SetCurrentCharacter(_menuContext.currentCharacter);
			CommandLoadCharacter(_menuContext.currentCharacter, false, TransitionUpdate);
		}

		private void StateUpdate()
		{
			// キャラクター切り替え
			int selectIndex = _menuUi.uiCharacterSelect.GetPushedIndex();
			if (selectIndex >= 0 && selectIndex != _menuContext.currentCharacterIndex)
			{
				SoundManager.PlaySE(1004);
				RestoreEquipData();
				StartCommand(new StatusMenuLoadChangeCharacterCommand(selectIndex, this, _menuContext, _menuUi.characterLoadAndGesture, () =>
				{
					_currentState.ChangeCharacter();
					TransitionUpdate();
				}));
				return;
			}

			_currentState.Update();
		}

		private void StateWaitCommand()
		{
			_menuUi.characterLoadAndGesture.characterLoader.Update();
			ICommand command = _command;
			command.Update();
			// A command that finished hands over through its callback (TransitionUpdate); one that
			// stops without it still leaves the wait.
			if (!command.IsRun() && _command == command)
			{
				_command = null;
				if (_stateId == StateId.WaitCommand)
				{
					_stateId = StateId.Update;
				}
			}
		}

		private void StateRelease()
		{
			Release();
			_menuContext.fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(true);
			_stateId = StateId.None;
		}

		private void Release()
		{
			if (_currentState != null)
			{
				_currentState.End();
				_currentState = null;
			}
			if (_menuUi != null)
			{
				_menuUi.Destroy();
				_menuUi = null;
			}
			if (_uiObserver != null)
			{
				_uiObserver.setDestroyImmediately();
				_uiObserver = null;
			}
		}

		//! ロード・通信の後で操作できる状態に戻す.
		public void TransitionUpdate()
		{
			_stateId = StateId.Update;
		}

		private void StartCommand(ICommand command)
		{
			_command = command;
			_stateId = StateId.WaitCommand;
			command.Start();
		}

		#endregion

		#region side panel

		private void PreCreateRootMenu()
		{
			SidePanelData sidePanelData = new SidePanelData(this);
			sidePanelData.SetIsRoot(false);
			sidePanelData.PushButtonData((int)MenuType.Status, SideMenuIcon.General, _menuContext.message.statusMenuMessage.GetMessage(1));
			sidePanelData.PushButtonData((int)MenuType.Equip, SideMenuIcon.General, _menuContext.message.statusMenuMessage.GetMessage(2));
			sidePanelData.PushButtonData((int)MenuType.Avatar, SideMenuIcon.General, _menuContext.message.statusMenuMessage.GetMessage(3));
			ImproveUISidePanel uiSidePanel = _menuContext.fieldContext.uiField.uiImproveSidePanel.PushPanel(sidePanelData);
			uiSidePanel.SelectButton((int)MenuType.Status);
			// The panel takes input once Init has built the pages.
			_menuContext.fieldContext.uiField.uiImproveSidePanel.GetCurrentSidePanel().SetEnableControl(false);
		}

		private void SelectMenu(MenuType menuType)
		{
			_menuType = menuType;
			if (_currentState != null)
			{
				_currentState.End();
			}
			RestoreEquipData();
			switch (menuType)
			{
			case MenuType.Status:
				_currentState = _stateStatus;
				break;
			case MenuType.Equip:
				_stateEquip.SetStateType(StatusMenuStateEquip.StateType.NormalEquip);
				_currentState = _stateEquip;
				break;
			case MenuType.Avatar:
				_stateEquip.SetStateType(StatusMenuStateEquip.StateType.AvatarEquip);
				_currentState = _stateEquip;
				break;
			}
			_currentState.Start();
		}

		public void OnPointerUpMenuButton(ImproveUISidePanel uiSidePanel, int tag)
		{
			// Pages change only while the menu takes input; the open page is not restarted.
			if (_stateId != StateId.Update || !_currentState.IsControllable())
			{
				return;
			}
			MenuType menuType = (MenuType)tag;
			if (menuType == _menuType)
			{
				return;
			}
			SelectMenu(menuType);
			uiSidePanel.SelectButton(tag);
		}

		public void OnPointerUpMenuBackButton(bool close)
		{
			if (_stateId != StateId.Update || !_currentState.IsControllable())
			{
				return;
			}
			RestoreEquipData();
			_uiObserver.setEnableControl(false);
			_menuContext.fieldContext.uiField.uiImproveSidePanel.PopPanel();
			_stateId = StateId.Release;
		}

		public void CalledChangedScreenSize()
		{
			if (_stateId == StateId.Update || _stateId == StateId.WaitCommand)
			{
				_menuUi.LocateObjects();
			}
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			_menuContext.fieldContext.uiField.uiImproveSidePanel.TotalizedEnableStatedChanged(enable);
			if (_menuUi != null)
			{
				_menuUi.TotalizedEnableStatedChanged(enable);
			}
		}

		#endregion

		#region character

		private void SetCurrentCharacter(int index)
		{
			SaveData saveData = _menuContext.saveData;
			int characterId = saveData.GetPartyMemberId(index);
			_menuContext.currentCharacterIndex = index;
			_menuContext.currentCharacterId = characterId;
			_menuContext.currentCharacter = _menuContext.characterManager.GetUserById(characterId);
			_menuContext.currentCharacterData = saveData.GetCharacterData(characterId);
			_menuContext.currentCharacterStatus = saveData.GetCharacterStatus(characterId);
		}

		//! 表示するキャラクターを切り替える (パーティ内の番号).
		public void UpdateCharacter(int nextCharaIndex)
		{
			SetCurrentCharacter(nextCharaIndex);
			_menuUi.characterLoadAndGesture.SetCurrentCharacter(_menuContext.currentCharacter);
			SetInfomationForPreviousEquipData();
			UpdatePrevEquipItemData(GetEquipData(_menuContext.currentCharacterStatus));
			CalculateCharacterStatus();
		}

		public void CommandLoadCharacter(Character target, bool reloadModel, StatusMenuLoadCharacterCommand.FinishCallback callBack)
		{
			StartCommand(new StatusMenuLoadCharacterCommand(target, reloadModel, _menuContext, _menuUi.characterLoadAndGesture, callBack));
		}

		public void CommandLoadModel(Character target, StatusMenuLoadModelCommand.FinishCallback callBack)
		{
			StartCommand(new StatusMenuLoadModelCommand(target, _menuContext, _menuUi.characterLoadAndGesture, callBack));
		}

		public void CommandLoadPreview(UIEquipListItemData selectItemListData, StatusMenuLoadPreviewCommand.FinishCallback callBack)
		{
			StartCommand(new StatusMenuLoadPreviewCommand(_menuContext.currentCharacter, selectItemListData, this, _menuContext, _menuUi.characterLoadAndGesture, callBack));
		}

		#endregion

		#region equipment

		//! 今の一覧の種類 (通常・補助・アバター) の装備.
		public EquipData GetEquipData(CharacterStatus status)
		{
			switch (_menuContext.itemListEquipType)
			{
			case ItemEquipType.Avatar:
				return status.avatarData;
			case ItemEquipType.SubEquip:
				return status.subEquipData;
			default:
				return status.equipData;
			}
		}

		//! 見た目に出ている装備 (部位ごと).
		public EquippedData[] GetEquippedDatas()
		{
			return _menuContext.updateAvatar.GetEquippedDatas(_menuContext.currentCharacterStatus, _menuContext.currentCharacterData, _menuContext.userData.inventory.bag, _menuContext.masterDatas);
		}

		//! 編集前の情報: the current status is kept for the change values the status page shows.
		public void SetInfomationForPreviousEquipData()
		{
			_prevParameter = _menuContext.currentCharacterStatus.parameter.Clone();
		}

		//! 編集前の装備を控える (RestoreEquipData の戻り先).
		public void UpdatePrevEquipItemData(EquipData equipData)
		{
			_menuContext.prevEquipData = _prevEquipData;
			System.Array.Copy(equipData.itemUniqueIds, _prevEquipData.itemUniqueIds, _prevEquipData.itemUniqueIds.Length);
		}

		/// <summary>
		/// プレビューを取り消す: the slots of the list being edited go back to the snapshot.
		/// </summary>
		public void RestoreEquipData()
		{
			if (_menuContext.prevEquipData == null)
			{
				return;
			}
			EquipData equipData = GetEquipData(_menuContext.currentCharacterStatus);
			bool changed = false;
			for (int i = 0; i < equipData.itemUniqueIds.Length; i++)
			{
				if (equipData.itemUniqueIds[i] != _prevEquipData.itemUniqueIds[i])
				{
					equipData.itemUniqueIds[i] = _prevEquipData.itemUniqueIds[i];
					changed = true;
				}
			}
			if (changed)
			{
				CalculateCharacterStatus();
				if (_menuUi != null && _menuUi.uiEquipPartsMenu != null)
				{
					UpdateEquipPartsMenu();
				}
			}
		}

		/// <summary>
		/// 通常・アバター装備の部位を変える: attach puts the item in the slot (out of any other slot of
		/// the same list first); detach empties the slot. Accessories are handled by UpdateAccessory.
		/// </summary>
		public void UpdateEquip(int partsIndex, UniqueItemData uniqueData, ItemData itemData, int characterId, bool isAttach)
		{
			if (IsAccessoryParts(partsIndex))
			{
				return;
			}
			ChangeEquipSlot(GetEquipDataOf(characterId), partsIndex, uniqueData, isAttach);
		}

		/// <summary>
		/// 装飾品の部位を変える: the same as UpdateEquip for the three accessory slots.
		/// </summary>
		public void UpdateAccessory(int partsIndex, UniqueItemData uniqueData, ItemData itemData, int characterId, bool isAttach)
		{
			if (!IsAccessoryParts(partsIndex))
			{
				return;
			}
			ChangeEquipSlot(GetEquipDataOf(characterId), partsIndex, uniqueData, isAttach);
		}

		//! 補助装備の部位を変える (0 で外す).
		public void UpdateSubEquip(int index, long uniqueId, int characterId)
		{
			EquipData subEquipData = _menuContext.saveData.GetCharacterStatus(characterId).subEquipData;
			if (uniqueId != 0)
			{
				RemoveFromOtherSlots(subEquipData, index, uniqueId);
			}
			subEquipData.ChangeEquip(index, uniqueId);
		}

		/// <summary>
		/// 武器を替えたらアバター武器を外す: changing the weapon in a weapon slot takes off the avatar
		/// weapon shown over it.
		/// </summary>
		public void UpdateAvatarWeapon(int characterId, int equipIndex, bool isAttach)
		{
			if (equipIndex != (int)EquipsIndex.MainWeapon && equipIndex != (int)EquipsIndex.SubWeapon)
			{
				return;
			}
			EquipData avatarData = _menuContext.saveData.GetCharacterStatus(characterId).avatarData;
			if (avatarData.GetItemUniqueId((EquipsIndex)equipIndex) != 0)
			{
				avatarData.ChangeEquip(equipIndex, 0);
				_menuContext.fieldContext.sendBuffer.SendChangeAvatarEquip(characterId, avatarData, _menuContext.authenticate != null ? _menuContext.authenticate.GetAuthToken() : null, _menuContext.gameConfigData);
			}
		}

		private static bool IsAccessoryParts(int partsIndex)
		{
			return partsIndex >= (int)EquipsIndex.Accessory1 && partsIndex <= (int)EquipsIndex.Accessory3;
		}

		private EquipData GetEquipDataOf(int characterId)
		{
			return GetEquipData(_menuContext.saveData.GetCharacterStatus(characterId));
		}

		private static void ChangeEquipSlot(EquipData equipData, int partsIndex, UniqueItemData uniqueData, bool isAttach)
		{
			if (isAttach && uniqueData != null)
			{
				RemoveFromOtherSlots(equipData, partsIndex, uniqueData.uniqueId);
				equipData.ChangeEquip(partsIndex, uniqueData.uniqueId);
			}
			else
			{
				equipData.ChangeEquip(partsIndex, 0);
			}
		}

		//! 一つのアイテムは一つの部位にしか付かない.
		private static void RemoveFromOtherSlots(EquipData equipData, int partsIndex, long uniqueId)
		{
			for (int i = 0; i < equipData.itemUniqueIds.Length; i++)
			{
				if (i != partsIndex && equipData.itemUniqueIds[i] == uniqueId)
				{
					equipData.ChangeEquip(i, 0);
				}
			}
		}

		/// <summary>
		/// 装備変更をサーバーへ: the list being edited goes to the server; input waits for the reply
		/// (OnRecvEquipEvent).
		/// </summary>
		public void SendEquipItemUpdate(int characterId)
		{
			CharacterStatus status = _menuContext.saveData.GetCharacterStatus(characterId);
			NetworkCommandBuffer sendBuffer = _menuContext.fieldContext.sendBuffer;
			string authToken = _menuContext.authenticate != null ? _menuContext.authenticate.GetAuthToken() : null;
			bool sent;
			switch (_menuContext.itemListEquipType)
			{
			case ItemEquipType.Avatar:
				sent = sendBuffer.SendChangeAvatarEquip(characterId, status.avatarData, authToken, _menuContext.gameConfigData);
				break;
			case ItemEquipType.SubEquip:
				sent = sendBuffer.SendChangeSubEquip(characterId, status.subEquipData, authToken, _menuContext.gameConfigData);
				break;
			default:
				sent = sendBuffer.SendChangeEquip(characterId, status.equipData, authToken, _menuContext.gameConfigData);
				break;
			}
			if (sent)
			{
				_menuContext.fieldContext.connectingIcon.Show();
				_uiObserver.setEnableControl(false);
				_stateId = StateId.WaitEquipReply;
			}
		}

		/// <summary>
		/// 装備変更の返事: the server's equipment of the character replaces the client's, and the
		/// pages show it.
		/// </summary>
		public void OnRecvEquipEvent(EquipEvent packet)
		{
			CharacterStatus status = _menuContext.saveData.GetCharacterStatus(packet.characterId);
			if (status != null && packet.result == EquipEvent.Result.Success && packet.itemUniqueIds != null)
			{
				EquipData equipData;
				switch (packet.classification)
				{
				case EquipReq.Classification.Avatar:
					equipData = status.avatarData;
					break;
				case EquipReq.Classification.Sub:
					equipData = status.subEquipData;
					break;
				default:
					equipData = status.equipData;
					break;
				}
				for (int i = 0; i < equipData.itemUniqueIds.Length && i < packet.itemUniqueIds.Length; i++)
				{
					equipData.ChangeEquip(i, packet.itemUniqueIds[i]);
				}
			}
			_menuContext.fieldContext.connectingIcon.Hide();
			if (_stateId == StateId.WaitEquipReply)
			{
				_uiObserver.setEnableControl(true);
				_stateId = StateId.Update;
			}
			if (_menuUi != null && status == _menuContext.currentCharacterStatus)
			{
				UpdatePrevEquipItemData(GetEquipData(status));
				UpdateEquipPartsMenu();
				UpdateStatus();
			}
		}

		//! ステータス再計算.
		public void CalculateCharacterStatus()
		{
			_menuContext.currentCharacterStatus.CalculateParameterAll(_menuContext.masterDatas, _menuContext.saveData, _menuContext.userData.inventory.bag);
			if (_menuUi != null && _menuUi.uiEquipStatusMenu != null)
			{
				_menuUi.uiEquipStatusMenu.SetPrevParameter(_prevParameter);
				_menuUi.uiEquipStatusMenu.CreateStatus(_menuContext.currentCharacter, _menuContext.currentCharacterStatus, _uiCreator);
			}
		}

		//! ステータスを再表示 (確定後).
		public void UpdateStatus()
		{
			SetInfomationForPreviousEquipData();
			CalculateCharacterStatus();
			if (_menuUi.uiProfileWindow != null)
			{
				_menuUi.uiProfileWindow.SetProfile();
			}
		}

		public void OpenEquipPartsMenu()
		{
			UpdateEquipPartsMenu();
			if (!_menuUi.uiEquipPartsMenu.IsActive())
			{
				_menuUi.uiEquipPartsMenu.StartOpenAnimation();
			}
		}

		public void CloseEquipPartsMenu()
		{
			if (_menuUi.uiEquipPartsMenu.IsActive())
			{
				_menuUi.uiEquipPartsMenu.StartCloseAnimation();
			}
		}

		public void UpdateEquipPartsMenu()
		{
			_menuUi.uiEquipPartsMenu.SetData(_menuContext.currentCharacterStatus, _menuContext.currentCharacter, _menuContext.itemListEquipType);
		}

		public void OpenEquipStatusMenu(bool initName)
		{
			if (initName)
			{
				_menuUi.uiEquipStatusMenu.SetEquipItemName(string.Empty);
			}
			_menuUi.uiEquipStatusMenu.CreateStatus(_menuContext.currentCharacter, _menuContext.currentCharacterStatus, _uiCreator);
			_menuUi.uiEquipStatusMenu.SetActive(true);
		}

		public void CloseEquipStatusMenu()
		{
			_menuUi.uiEquipStatusMenu.SetActive(false);
		}

		//! アイテム詳細のオプション (装飾品の位置調整).
		public void OnPointerUpItemDetailOptionButton()
		{
			if (_menuUi.uiEquipAdjustWindow == null)
			{
				_menuUi.uiEquipAdjustWindow = new UIEquipAdjustWindow(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
				_menuUi.LocateObjects();
			}
			_menuUi.uiEquipAdjustWindow.Open((EquipsIndex)_menuContext.selectPartsIndex);
		}

		#endregion

		#region receive

		public void OnRecvMyMoodEvent(MyMoodEvent packet)
		{
			_stateStatus.OnRecvMyMoodEvent(packet);
		}

		public void OnRecvFriendRefusalEventForMood(FriendRefusalEvent packet)
		{
			_stateStatus.OnRecvFriendRefusalEventForMood(packet);
		}

		public void OnRecvInventoryUpdateEvent(InventoryUpdateEvent packet)
		{
			_stateEquip.OnRecvInventoryUpdateEventForItemUse(packet);
		}

		public void OnRecvEquipTemplate(EquipTemplateEvent packet)
		{
			_stateEquip.OnRecvEquipTemplate(packet);
		}

		public void OnRecvDresserItemListEvent(ItemDresserListEvent packet)
		{
			_stateEquip.OnRecvDresserItemListEvent(packet);
		}

		#endregion
	}
}
