/*
 * Builds the list panel of a character's sub equipment slots. SetData sizes _items from the slot
 * ids in status.subEquipData, resolves each slot through the bag and the master data, and redraws.
 * Update turns a pressed button into SelectSlot, which marks the slot, redraws and calls
 * pointerUpButtonCallBack. Until SetData runs, _items is empty and SelectFirstSlot does nothing.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 補助装備メニュー: one button per sub equipment slot (SubEquip0...) with what is in it; a tap
	/// selects the slot (pointerUpButtonCallBack).
	/// </summary>
	public class UIEquipSubEquipMenu : StatusMenuPanel
	{
		public delegate void OnPointerUpButtonCallBack(int index, UIEquipSubEquipMenuItemData itemData);

		public OnPointerUpButtonCallBack pointerUpButtonCallBack;

		private StatusMenuContext _menuContext;
		private UIEquipSubEquipMenuItemData[] _items = new UIEquipSubEquipMenuItemData[0];
		private int _selectedIndex = -1;

		public UIEquipSubEquipMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "SubEquipMenu", menuContext.message.statusMenuMessage.GetMessage(18), 420f, 330f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetData(CharacterStatus status, Character character)
		{
			ItemBag bag = _menuContext.userData.inventory.bag;
			// The slot count comes from the status data, not from a constant, so the number of
			// buttons follows it.
			_items = new UIEquipSubEquipMenuItemData[status.subEquipData.itemUniqueIds.Length];
			for (int i = 0; i < _items.Length; i++)
			{
				UIEquipSubEquipMenuItemData data = new UIEquipSubEquipMenuItemData();
				data.index = i;
				// Unlike the parts menu, only the bag is searched; no character inventory is
				// passed.
				data.uniqueItemData = status.subEquipData.GetItemUniqueData((EquipsIndex)i, bag);
				data.itemData = data.uniqueItemData != null ? data.uniqueItemData.GetItemData(_menuContext.masterDatas) : null;
				_items[i] = data;
			}
			Rebuild();
		}

		private void Rebuild()
		{
			Clear();
			for (int i = 0; i < _items.Length; i++)
			{
				string name = _items[i].itemData != null ? _items[i].itemData.name : _menuContext.message.statusMenuMessage.GetMessage(12);
				// Labels carry no slot name, only the optional "> " marker and the item name, or
				// message 12 when the slot is empty.
				AddButton("SubEquip" + i, (i == _selectedIndex ? "> " : "") + name);
			}
		}

		public void SelectFirstSlot()
		{
			SelectSlot(0);
		}

		private void SelectSlot(int index)
		{
			// Guards both the -1 from an empty list and indexes left from an older, longer list.
			if (index < 0 || index >= _items.Length)
			{
				return;
			}
			_selectedIndex = index;
			Rebuild();
			if (pointerUpButtonCallBack != null)
			{
				pointerUpButtonCallBack(index, _items[index]);
			}
		}

		public void Update()
		{
			int pushed = GetPushedButtonIndex();
			if (pushed >= 0)
			{
				SoundManager.PlaySE(1004);
				SelectSlot(pushed);
			}
		}
	}
}
