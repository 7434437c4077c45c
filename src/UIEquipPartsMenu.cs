/*
 * Builds the list panel of equipment parts for a character's normal or avatar set. SetData fills
 * _items with one entry per part, looking each item up through the bag, the current character's
 * inventory and the master data, then redraws. Update polls for a pressed button each frame and
 * hands its index to SelectParts, which stores the choice, redraws with the marker and tells
 * pointerUpButtonCallBack. Call SetData first: before it _items is empty, so every selection,
 * SelectFirstParts included, is ignored.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装備部位メニュー: one button per part (EquipPart0 main weapon ... EquipPart7 accessory 3)
	/// with the name of what is in it; a tap selects the part (pointerUpButtonCallBack).
	/// </summary>
	public class UIEquipPartsMenu : StatusMenuPanel
	{
		/// <summary>
		/// equipIndex is the button's position, which is also the part index; for an empty part
		/// both item fields of itemData are null.
		/// </summary>
		public delegate void OnPointerUpButtonCallBack(int equipIndex, UIEquipPartsMenuItemData itemData);

		public OnPointerUpButtonCallBack pointerUpButtonCallBack;

		private StatusMenuContext _menuContext;
		private UIEquipPartsMenuItemData[] _items = new UIEquipPartsMenuItemData[0];
		/// <summary>
		/// -1 means nothing is marked; SetData does not reset it, so the mark stays on the same
		/// index after a refresh.
		/// </summary>
		private int _selectedIndex = -1;

		public UIEquipPartsMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "EquipPartsMenu", menuContext.message.statusMenuMessage.GetMessage(5), 420f, 330f, uiCreator)
		{
			_menuContext = menuContext;
		}

		/// <summary>
		/// 部位の中身: the items of the list being edited (normal or avatar) in each part.
		/// </summary>
		public void SetData(CharacterStatus status, Character character, ItemEquipType equipType)
		{
			EquipData equipData = equipType == ItemEquipType.Avatar ? status.avatarData : status.equipData;
			ItemBag bag = _menuContext.userData.inventory.bag;
			// Null when no character is current; it is still passed on to the lookup below.
			CharacterInventory inventory = _menuContext.currentCharacterData != null ? _menuContext.currentCharacterData.inventory : null;
			// One entry per part, and each index i is cast to EquipsIndex both here and for the
			// button label.
			_items = new UIEquipPartsMenuItemData[CharacterStatus.EquipMax];
			for (int i = 0; i < _items.Length; i++)
			{
				UIEquipPartsMenuItemData data = new UIEquipPartsMenuItemData();
				data.equipIndex = i;
				data.uniqueItemData = equipData.GetItemUniqueData((EquipsIndex)i, bag, inventory);
				data.itemData = data.uniqueItemData != null ? data.uniqueItemData.GetItemData(_menuContext.masterDatas) : null;
				_items[i] = data;
			}
			Rebuild();
		}

		private void Rebuild()
		{
			// Clearing first keeps buttons from piling up; button i is always part i, which is
			// what SelectParts relies on when it gets the pushed index.
			Clear();
			for (int i = 0; i < _items.Length; i++)
			{
				UIEquipPartsMenuItemData data = _items[i];
				string name = data.itemData != null ? data.itemData.name : _menuContext.message.statusMenuMessage.GetMessage(12);
				// For example, with _selectedIndex 2 the third button reads "> ", then the part's
				// enum name, then ": " and the item name; an empty part shows message 12 in place
				// of the name.
				AddButton("EquipPart" + i, (i == _selectedIndex ? "> " : "") + (EquipsIndex)i + ": " + name);
			}
		}

		public void SelectFirstParts()
		{
			SelectParts(0);
		}

		private void SelectParts(int index)
		{
			if (index < 0 || index >= _items.Length)
			{
				return;
			}
			_selectedIndex = index;
			// Redrawing before the callback moves the marker even when no callback is set.
			Rebuild();
			if (pointerUpButtonCallBack != null)
			{
				pointerUpButtonCallBack(index, _items[index]);
			}
		}

		//! チュートリアルの案内 (案内の表示は無し).
		public void AttachTutorialGuide()
		{
		}

		public void Update()
		{
			int pushed = GetPushedButtonIndex();
			if (pushed >= 0)
			{
				// The sound plays for any pushed index, even one that SelectParts then ignores.
				SoundManager.PlaySE(1004);
				SelectParts(pushed);
			}
		}
	}
}
