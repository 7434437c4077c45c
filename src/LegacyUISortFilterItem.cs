namespace Briletro
{
	/// <summary>
	/// Wraps one LegacyUISortFilterPopup for the item lists of the status menu and the dresser:
	/// the sort list (tags are ItemSortType values) or the filter list (rarity 1-5, and for
	/// equipment the weapon or armour kind), and the filter test the lists run on each item.
	/// </summary>
	public class LegacyUISortFilterItem
	{
		public enum FilterGroup
		{
			Rarity,
			Kind,
			Max,
		}

		public enum ItemFilterType
		{
			Rarity1 = 1,
			Rarity2 = 2,
			Rarity3 = 3,
			Rarity4 = 4,
			Rarity5 = 5,
			Weapon = 10,
			Armor = 11,
		}

		enum SortFilterType
		{
			None,
			ItemSort,
			ItemFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterItem(SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_popup = new LegacyUISortFilterPopup(type, uiCanvas, message, uiCreator);
		}

		public void Destroy()
		{
			if (_popup != null)
			{
				_popup.Destroy();
				_popup = null;
			}
		}

		public void Update() { _popup.Update(); }
		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType() { return _popup.GetPushedButtonType(); }
		public bool IsActive() { return _popup.IsActive(); }
		public void SetEnableControl(bool b) { _popup.SetEnabled(b); }
		public SortFilterTypeData[] GetFilterData() { return _popup.GetSelectDataArray(); }
		public void SetFilterData(SortFilterTypeData[] filter) { _popup.SetSelectList(filter); }
		public void RestoreSelectedIndex() { _popup.RestoreSelectedIndex(); }
		public void DeselectAll() { _popup.DeselectAll(); }
		public int GetSelectedType() { return _popup.GetSelectedType(); }
		public void SetSelectedIndexByTag(int tag) { _popup.SetSelectedIndexByTag(tag); }

		public void Open()
		{
			_popup.UpdateItemList();
			_popup.StartOpenAnimation();
		}

		public void Close()
		{
			_popup.StartCloseAnimation();
		}

		//! 並び替え: the item sort orders.
		public void CreateEquipItemSortText()
		{
			if (_sortFilterType == SortFilterType.ItemSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.ItemSort;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			for (int i = 0; i < (int)ItemSortType.Max; i++)
			{
				_popup.AddSortFilter(i, ((ItemSortType)i).ToString());
			}
		}

		/// <summary>
		/// 絞り込み for the part: rarity; the kind group only where the part takes both weapons and
		/// armour (none: the sub equipment; isChange: a dual wielder's sub weapon).
		/// </summary>
		public void CreateEquipItemFilterText(EquipsIndex equipIndex, bool isChange)
		{
			_sortFilterType = SortFilterType.ItemFilter;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			for (int rarity = 1; rarity <= 5; rarity++)
			{
				_popup.AddSortFilter(rarity, (int)FilterGroup.Rarity, new string('*', rarity), rarity == 1);
			}
			if (equipIndex == EquipsIndex.None || isChange)
			{
				_popup.AddSortFilter((int)ItemFilterType.Weapon, (int)FilterGroup.Kind, ItemFilterType.Weapon.ToString(), true);
				_popup.AddSortFilter((int)ItemFilterType.Armor, (int)FilterGroup.Kind, ItemFilterType.Armor.ToString());
			}
			_popup.AddAllSelectAndAllDeselect();
		}

		/// <summary>
		/// フィルター対象外か検査する (trueで対象外). Groups are ANDed, entries within a group ORed;
		/// a group with no selected entry filters nothing.
		/// </summary>
		public static bool IsSkipFilter(ItemData itemData, SortFilterTypeData[] filterList)
		{
			if (filterList == null || filterList.Length == 0)
			{
				return false;
			}
			for (int i = 0; i < (int)FilterGroup.Max; i++)
			{
				bool has = false;
				bool pass = false;
				foreach (SortFilterTypeData data in filterList)
				{
					if (data.group != i)
					{
						continue;
					}
					has = true;
					if (IsMatch((ItemFilterType)data.type, itemData))
					{
						pass = true;
						break;
					}
				}
				if (has && !pass)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsMatch(ItemFilterType type, ItemData itemData)
		{
			switch (type)
			{
			case ItemFilterType.Weapon:
				return itemData.IsWeapon();
			case ItemFilterType.Armor:
				return itemData.IsArmor();
			default:
				return itemData.rareRank == (int)type;
			}
		}
	}
}
