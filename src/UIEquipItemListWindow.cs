/*
 * Lists the items that can be equipped in the selected part as panel buttons and turns pushes into
 * callbacks that the owning state handles. CreateItemList builds the rows from the bag or the
 * dresser, filters them by part, avatar eligibility and the filter list, and marks each row with
 * who wears it. Rebuild clears the panel and re-adds the buttons in a fixed order: visible tabs,
 * filter, sort, equip, then one button per row. It records where each group starts, and Update
 * maps a pushed index back through those offsets. The selection lives in _selected and in each
 * row's selected flag, and most changes end with Rebuild so the labels follow.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装備できるもの一覧: the items of the tab (normal, sub equipment, avatar, dresser) that fit the
	/// selected part, one button each (EquipItem0, EquipItem1...). Tapping a row selects it for the
	/// preview (tapping it again deselects); the equip button (EquipButton) equips the selected row,
	/// or takes it off when the character already wears it. Tabs: TabNormal, TabSub, TabAvatar,
	/// TabDresser.
	/// </summary>
	public class UIEquipItemListWindow : StatusMenuPanel
	{
		public enum ItemListTabType
		{
			Normal,
			Sub,
			Avatar,
			Dresser,
		}

		public delegate void OnPointerUpSelectedCallBack(UIEquipListItemData itemData, bool selected);
		public delegate void OnPointerUpChangeTabCallBack(int selectTab);
		public delegate void OnPointerUpEquipButtonCallBack(UIEquipListItemData itemData);
		public delegate void OnPointerUpButtonCallBack();
		public delegate void OnPointerUpDyeingButtonCallBack(UIEquipListItemData itemData, int subColorIndex);

		private StatusMenuContext _menuContext;
		private ItemListTabType _tabType;
		/// <summary>
		/// Indexed by ItemListTabType; SetItemListTab fills it, and Rebuild adds a tab button only
		/// where the entry is true.
		/// </summary>
		private bool[] _tabVisible = new bool[4];
		private ItemSortType _sortType = ItemSortType.DefaultAsc;
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		private List<UIEquipListItemData> _items = new List<UIEquipListItemData>();
		private UIEquipListItemData _selected;
		private bool _empty;

		private OnPointerUpSelectedCallBack _selectedCallBack;
		private OnPointerUpChangeTabCallBack _changeTabCallBack;
		private OnPointerUpEquipButtonCallBack _equipButtonCallBack;
		private OnPointerUpButtonCallBack _optionButtonCallBack;
		private OnPointerUpDyeingButtonCallBack _dyeingButtonCallBack;
		private OnPointerUpButtonCallBack _filterButtonCallBack;
		private OnPointerUpButtonCallBack _sortButtonCallBack;

		//! 釦の並び: タブ (表示中のもの), 絞り込み, 並び替え, 装備, 一覧.
		private List<ItemListTabType> _tabButtons = new List<ItemListTabType>();
		/// <summary>
		/// Button indices that Rebuild sets; each stays -1 until the first rebuild.
		/// </summary>
		private int _filterButton = -1, _sortButton = -1, _equipButton = -1, _firstItemButton = -1;

		public UIEquipItemListWindow(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "EquipItemList", menuContext.message.statusMenuMessage.GetMessage(6), 540f, 540f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetOnPointerUpSelectedCallBack(OnPointerUpSelectedCallBack callBack) { _selectedCallBack = callBack; }
		public void SetOnPointerUpChangeTabCallBack(OnPointerUpChangeTabCallBack callBack) { _changeTabCallBack = callBack; }
		public void SetOnPointerUpEquipButtonCallBack(OnPointerUpEquipButtonCallBack callBack) { _equipButtonCallBack = callBack; }
		public void SetOnPointerUpOptionButtonCallBack(OnPointerUpButtonCallBack callBack) { _optionButtonCallBack = callBack; }
		public void SetOnPointerUpDyeingButtonCallBack(OnPointerUpDyeingButtonCallBack callBack) { _dyeingButtonCallBack = callBack; }
		public void SetOnPointerUpFilterButtonCallBack(OnPointerUpButtonCallBack callBack) { _filterButtonCallBack = callBack; }
		public void SetOnPointerUpSortButtonCallBack(OnPointerUpButtonCallBack callBack) { _sortButtonCallBack = callBack; }

		public void SetFilterList(SortFilterTypeData[] filterList) { _filterList = filterList; }
		public SortFilterTypeData[] GetFilterList() { return _filterList; }
		public void SetSortType(ItemSortType sortType) { _sortType = sortType; }
		public ItemSortType GetSortType() { return _sortType; }
		public ItemListTabType GetTabType() { return _tabType; }

		/// <summary>
		/// タブの並び: equipment shows the normal and sub tabs, the avatar page the avatar and
		/// dresser tabs.
		/// </summary>
		public void SetItemListTab(StatusMenuStateEquip.StateType stateType, Character character)
		{
			// The NormalEquip state shows the Normal and Sub tabs; any other state shows Avatar
			// and Dresser.
			bool normal = stateType == StatusMenuStateEquip.StateType.NormalEquip;
			_tabVisible[(int)ItemListTabType.Normal] = normal;
			_tabVisible[(int)ItemListTabType.Sub] = normal;
			_tabVisible[(int)ItemListTabType.Avatar] = !normal;
			_tabVisible[(int)ItemListTabType.Dresser] = !normal;
		}

		public void SelectItemListTab(ItemListTabType tabType)
		{
			_tabType = tabType;
		}

		public void Open()
		{
			Open(0);
		}

		public void Open(int selectIndex)
		{
			_empty = false;
			_selected = null;
		}

		//! 部位を選ぶ前の空の一覧.
		public void OpenEmptyList()
		{
			// With _empty set, UpdateList keeps showing no rows until Open clears the flag.
			_empty = true;
			_selected = null;
			_items.Clear();
			Rebuild();
		}

		public void ClearSelectedItem()
		{
			_selected = null;
		}

		public void CloseDetail()
		{
			_selected = null;
		}

		//! 染色色が変わった.
		public void UpdateDyeing()
		{
			Rebuild();
		}

		/// <summary>
		/// 一覧の作り直し: the rows of the tab for the selected part, the selection kept when its item
		/// is still listed.
		/// </summary>
		public void UpdateList(bool keepPosition)
		{
			if (_empty)
			{
				_items.Clear();
				Rebuild();
				return;
			}
			long selectedId = _selected != null ? _selected.uniqueData.uniqueId : 0;
			// CreateItemList returns new row objects, so the old selection is matched again by
			// uniqueId and re-flagged. If that item is no longer listed, Find returns null and
			// nothing stays selected.
			_items = CreateItemList(_menuContext, _tabType, (EquipsIndex)_menuContext.selectPartsIndex, _filterList);
			_selected = _items.Find(item => item.uniqueData.uniqueId == selectedId);
			if (_selected != null)
			{
				_selected.selected = true;
			}
			Rebuild();
		}

		/// <summary>
		/// 部位に装備できるもの: the bag's items (the dresser's for the dresser tab) whose part is the
		/// selected one (any accessory part takes accessories), on the avatar tabs only those that may be
		/// worn as an avatar (ItemFlag.AvatarEnabled, a permission like the others), none that the
		/// filters skip; each marked with who wears it.
		/// </summary>
		public static List<UIEquipListItemData> CreateItemList(StatusMenuContext menuContext, ItemListTabType tabType, EquipsIndex parts, SortFilterTypeData[] filterList)
		{
			List<UIEquipListItemData> result = new List<UIEquipListItemData>();
			MasterDatas masterDatas = menuContext.masterDatas;
			List<UniqueItemData> source = new List<UniqueItemData>();
			if (tabType == ItemListTabType.Dresser)
			{
				// Dresser rows come from the shown character's inventory and the other tabs' rows
				// from the user's bag; a null dresser list yields no rows.
				UniqueItemData[] dresser = menuContext.currentCharacterData.inventory.GetDresserItemList(parts);
				if (dresser != null)
				{
					source.AddRange(dresser);
				}
			}
			else
			{
				ItemBag bag = menuContext.userData.inventory.bag;
				for (int i = 0; i < bag.itemNum; i++)
				{
					source.Add(bag.GetItemDataByIndex(i));
				}
			}
			// Dresser rows face the same avatar check as the Avatar tab.
			bool avatarTab = tabType == ItemListTabType.Avatar || tabType == ItemListTabType.Dresser;
			for (int i = 0; i < source.Count; i++)
			{
				UniqueItemData uniqueData = source[i];
				ItemData itemData = uniqueData.GetItemData(masterDatas);
				// Items with no master data are dropped.
				if (itemData == null || (avatarTab && !itemData.IsAvatar()))
				{
					continue;
				}
				if (!IsPartsOf(itemData.GetEquipIndex(), parts))
				{
					continue;
				}
				if (LegacyUISortFilterItem.IsSkipFilter(itemData, filterList))
				{
					continue;
				}
				// result.Count is the row's position in the returned list, which matches its
				// EquipItem button number.
				UIEquipListItemData data = new UIEquipListItemData(result.Count, uniqueData, itemData);
				SetEquipPlayer(data, menuContext);
				result.Add(data);
			}
			return result;
		}

		private static bool IsPartsOf(EquipsIndex itemParts, EquipsIndex parts)
		{
			// All three accessory slots accept only items whose own part is Accessory1, so for
			// Accessory3 the test is still itemParts == Accessory1.
			if (parts >= EquipsIndex.Accessory1 && parts <= EquipsIndex.Accessory3)
			{
				return itemParts == EquipsIndex.Accessory1;
			}
			// None never matches, even when parts is None.
			return itemParts != EquipsIndex.None && itemParts == parts;
		}

		//! 誰が装備しているか: My for the shown character, else the player's or the partner's slot kind.
		private static void SetEquipPlayer(UIEquipListItemData data, StatusMenuContext menuContext)
		{
			ItemEquipType equipType;
			int equipIndex;
			int characterId = menuContext.saveData.GetEquipCharacterId(data.uniqueData.uniqueId, out equipType, out equipIndex);
			data.itemEquipType = equipType;
			// A character id of 0 means nobody wears the item; the equip type read from the save
			// data is still stored on the row.
			if (characterId == 0)
			{
				data.equipType = UIEquipListItemData.EquipType.None;
				data.equipPlayer = UIEquipListItemData.EquipPlayerType.None;
				return;
			}
			// Comparing with the leader's id splits wearers into the Player kinds and, for anyone
			// else, the Yome kinds.
			bool player = characterId == menuContext.saveData.GetLeader().id;
			switch (equipType)
			{
			case ItemEquipType.SubEquip:
				data.equipPlayer = player ? UIEquipListItemData.EquipPlayerType.PlayerSub : UIEquipListItemData.EquipPlayerType.YomeSub;
				break;
			case ItemEquipType.Avatar:
				data.equipPlayer = player ? UIEquipListItemData.EquipPlayerType.PlayerAva : UIEquipListItemData.EquipPlayerType.YomeAva;
				break;
			default:
				data.equipPlayer = player ? UIEquipListItemData.EquipPlayerType.PlayerMain : UIEquipListItemData.EquipPlayerType.YomeMain;
				break;
			}
			// My needs both the shown character and the slot kind this list is for; the same
			// character wearing the item in another slot kind counts as Other.
			data.equipType = (characterId == menuContext.currentCharacterId && equipType == menuContext.itemListEquipType)
				? UIEquipListItemData.EquipType.My
				: UIEquipListItemData.EquipType.Other;
		}

		private void Rebuild()
		{
			Message message = _menuContext.message.statusMenuMessage;
			Clear();
			_tabButtons.Clear();
			// Message ids of the tab titles, indexed by ItemListTabType.
			int[] tabTitles = { 15, 16, 3, 17 };
			for (int i = 0; i < _tabVisible.Length; i++)
			{
				if (_tabVisible[i])
				{
					ItemListTabType tab = (ItemListTabType)i;
					// The current tab's label starts with "> ".
					AddButton("Tab" + tab, (tab == _tabType ? "> " : "") + message.GetMessage(tabTitles[i]));
					_tabButtons.Add(tab);
				}
			}
			// Each group's start is the button count just before its own button is added, so with
			// two tab buttons ahead of it the filter button is index 2, sort 3, equip 4, and rows
			// start at 5.
			_filterButton = GetButtonCount();
			AddButton("FilterButton", _menuContext.message.fieldMessage.GetMessage(604));
			_sortButton = GetButtonCount();
			AddButton("SortButton", _menuContext.message.fieldMessage.GetMessage(602));
			_equipButton = GetButtonCount();
			// The equip button reads as remove when the selected row is worn by this character in
			// this slot kind.
			bool remove = _selected != null && _selected.equipType == UIEquipListItemData.EquipType.My;
			AddButton("EquipButton", message.GetMessage(remove ? 9 : 8));
			_firstItemButton = GetButtonCount();
			for (int i = 0; i < _items.Count; i++)
			{
				UIEquipListItemData item = _items[i];
				string mark = item.equipType == UIEquipListItemData.EquipType.My ? " [" + message.GetMessage(201) + "]" : "";
				AddButton("EquipItem" + i, (item == _selected ? "> " : "") + item.masterData.name + mark);
			}
			// An empty list gets a text line instead of a button, so no button index shifts.
			if (_items.Count == 0)
			{
				AddLine(message.GetMessage(12));
			}
		}

		public void Update()
		{
			int pushed = GetPushedButtonIndex();
			if (pushed < 0)
			{
				return;
			}
			SoundManager.PlaySE(1004);
			// Tabs come first, so any index below the tab count is a tab.
			if (pushed < _tabButtons.Count)
			{
				ItemListTabType tab = _tabButtons[pushed];
				// The callback fires only for a different tab; this method leaves _tabType as it
				// is, since only SelectItemListTab sets it, and Rebuild runs either way.
				if (tab != _tabType && _changeTabCallBack != null)
				{
					_changeTabCallBack((int)tab);
				}
				Rebuild();
			}
			else if (pushed == _filterButton)
			{
				if (_filterButtonCallBack != null) _filterButtonCallBack();
			}
			else if (pushed == _sortButton)
			{
				if (_sortButtonCallBack != null) _sortButtonCallBack();
			}
			else if (pushed == _equipButton)
			{
				// An equip push with nothing selected does nothing.
				if (_selected != null && _equipButtonCallBack != null)
				{
					_equipButtonCallBack(_selected);
				}
			}
			else if (pushed >= _firstItemButton)
			{
				// The row is the pushed index minus _firstItemButton; for example pushed 7 with
				// rows starting at 5 is row 2.
				UIEquipListItemData item = _items[pushed - _firstItemButton];
				// Pushing the selected row again deselects it; pushing another row moves the
				// selection after clearing the old row's flag.
				bool select = item != _selected;
				if (_selected != null)
				{
					_selected.selected = false;
				}
				_selected = select ? item : null;
				item.selected = select;
				Rebuild();
				if (_selectedCallBack != null)
				{
					// On a deselect the callback receives null and false.
					_selectedCallBack(select ? item : null, select);
				}
			}
		}
	}
}
