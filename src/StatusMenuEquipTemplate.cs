/*
 * Lists the current character's equipment presets and puts one on when the player picks it.
 * TransitionEquipTemplate builds the menu on first use, opens it empty and asks the server for the
 * list. OnRecvEquipTemplate fills the menu if the answer arrives while it is open. A tap on a row
 * runs OnPointerUpTemplate, which sets each main slot from the preset, sends the change and closes
 * the list. IsFinished is true whenever the list is not open, including before it is first opened.
 */
namespace Briletro
{
	/// <summary>
	/// 装備テンプレート (the equipment page's template button): the list of the character's presets,
	/// asked of the server when it opens; choosing one puts its main equipment on through the same
	/// slot changes and request as a hand-made change. Finished once the list is closed.
	/// </summary>
	public class StatusMenuEquipTemplate
	{
		private UICanvas _uiCanvas;
		private LegacyUICreator _uiCreator;
		private UIControllableObserver _uiObserver;
		private StatusMenuMain _menuMain;
		private StatusMenuContext _menuContext;
		private StatusMenuUI _menuUi;
		private EquipTemplate[] _templates;
		private bool _open;

		public StatusMenuEquipTemplate(UICanvas uiCanvas, LegacyUICreator uiCreator, UIControllableObserver uiObserver, StatusMenuMain menuMain, StatusMenuContext menuContext, StatusMenuUI menuUi)
		{
			_uiCanvas = uiCanvas;
			_uiCreator = uiCreator;
			_uiObserver = uiObserver;
			_menuMain = menuMain;
			_menuContext = menuContext;
			_menuUi = menuUi;
		}

		public bool IsFinished()
		{
			return !_open;
		}

		public void TransitionEquipTemplate()
		{
			if (_menuUi.uiEquipTemplateMenu == null)
			{
				_menuUi.uiEquipTemplateMenu = new UIEquipTemplateMenu(_uiCanvas.canvasTransform, _menuContext, _uiCreator);
				_menuUi.uiEquipTemplateMenu.pointerUpCallBack = OnPointerUpTemplate;
				_menuUi.LocateObjects();
			}
			// Cleared so that a list from an earlier opening is neither shown nor chosen from
			// before the server answers.
			_templates = null;
			_menuUi.uiEquipTemplateMenu.SetTemplates(_templates);
			_menuUi.uiEquipTemplateMenu.StartOpenAnimation();
			if (_menuUi.uiEquipItemListWindow != null && _menuUi.uiEquipItemListWindow.IsActive())
			{
				_menuUi.uiEquipItemListWindow.StartCloseAnimation();
			}
			_menuContext.fieldContext.sendBuffer.SendEquipTemplateListReq(_menuContext.currentCharacterId);
			_open = true;
		}

		public void Close()
		{
			if (_open && _menuUi.uiEquipTemplateMenu != null)
			{
				_menuUi.uiEquipTemplateMenu.StartCloseAnimation();
			}
			_open = false;
		}

		public void Update()
		{
			if (_open)
			{
				_menuUi.uiEquipTemplateMenu.Update();
			}
		}

		public void OnRecvEquipTemplate(EquipTemplateEvent packet)
		{
			_templates = packet.templates;
			// An answer that arrives after Close is only stored, and the next opening clears it
			// again.
			if (_open)
			{
				_menuUi.uiEquipTemplateMenu.SetTemplates(_templates);
			}
		}

		/// <summary>
		/// プリセットを着る: each main slot takes the preset's item where the bag still holds it.
		/// </summary>
		private void OnPointerUpTemplate(int index)
		{
			// A tap before the list arrives finds _templates null and does nothing.
			EquipTemplate template = _templates != null && index < _templates.Length ? _templates[index] : null;
			if (template == null || template.MainEquips == null)
			{
				return;
			}
			_menuContext.itemListEquipType = ItemEquipType.Equip;
			ItemBag bag = _menuContext.userData.inventory.bag;
			// Only the slots the preset covers change: a preset with 3 entries updates slots 0 to
			// 2 and leaves the rest as they are.
			for (int i = 0; i < template.MainEquips.Length && i < CharacterStatus.EquipMax; i++)
			{
				// An id of 0, or an item the bag does not return, leaves uniqueData null, so the
				// slot is emptied and the flag is false.
				UniqueItemData uniqueData = template.MainEquips[i] != 0 ? bag.GetItemData(template.MainEquips[i]) : null;
				ItemData itemData = uniqueData != null ? uniqueData.GetItemData(_menuContext.masterDatas) : null;
				_menuMain.UpdateEquip(i, uniqueData, itemData, _menuContext.currentCharacterId, uniqueData != null);
				_menuMain.UpdateAccessory(i, uniqueData, itemData, _menuContext.currentCharacterId, uniqueData != null);
			}
			_menuMain.UpdatePrevEquipItemData(_menuContext.currentCharacterStatus.equipData);
			_menuMain.UpdateEquipPartsMenu();
			_menuMain.SendEquipItemUpdate(_menuContext.currentCharacterId);
			_menuMain.UpdateStatus();
			Close();
		}
	}
}
