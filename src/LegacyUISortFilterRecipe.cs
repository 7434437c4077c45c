/*
 * Builds a sort/filter popup for a recipe list and decides, for each item, whether the chosen
 * filters hide it. Each instance owns one popup, created in the constructor, and most public
 * methods pass straight through to it. CreateRecipeSortText and CreateRecipeFilterText each reset
 * the popup with a title and add labelled entries keyed by an enum value cast to int; filter
 * entries also carry a group number. A mode field stops the same menu from being rebuilt twice in
 * a row. The static IsSkipFilter takes selected entries, runs IsSkipRecipeFilter on each, ORs the
 * results inside a group and ANDs them across groups.
 */
namespace Briletro
{
	public class LegacyUISortFilterRecipe
	{
		/// <summary>
		/// Group numbers passed to AddSortFilter and compared with data.group in IsSkipFilter. Max
		/// is not a group; it bounds IsSkipFilter's loop, so only groups 0 to Max-1 are checked.
		/// ItemCategory is 0, and the category, weapon, armor, alchemy and housing entries all pass
		/// a literal 0, so they share that group.
		/// </summary>
		public enum FilterGroup
		{
			ItemCategory,
			Elemental,
			HaveAllMaterial,
			Max,
		}

		/// <summary>
		/// Records which menu the popup currently holds. It starts as None, so the first call to
		/// either Create method always builds its menu.
		/// </summary>
		enum SortFilterType
		{
			None,
			RecipeSort,
			RecipeFilter,
		}

		/// <summary>
		/// Source of every label string, through fieldMessage, blacksmithMessage and
		/// itemSynthesisMenuMessage. Destroy sets it to null, so the Create methods can only run
		/// before Destroy.
		/// </summary>
		FieldMessageResource _message = null;
		private LegacyUISortFilterPopup _popup;
		/// <summary>
		/// Changes only in the two Create methods. Switching from sort to filter and back rebuilds
		/// each time, because only a repeat of the current mode returns early.
		/// </summary>
		SortFilterType _sortFilterType = SortFilterType.None;

		/// <summary>
		/// Creates the popup at once and passes it the same message resource. The popup is owned
		/// here and released in Destroy.
		/// </summary>
		public LegacyUISortFilterRecipe(SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_popup = new LegacyUISortFilterPopup(type, uiCanvas, message, uiCreator);
		}

		/// <summary>
		/// Can be called more than once: a second call finds _popup null and only clears _message
		/// again.
		/// </summary>
		public void Destroy()
		{
			if (_popup != null)
			{
				_popup.Destroy();
				_popup = null;
			}

			_message = null;
		}

		/// <summary>
		/// Like most forwarding methods here, this has no null check, so it must not be called
		/// after Destroy.
		/// </summary>
		public void Update()
		{
			_popup.Update();
		}

		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType()
		{
			return _popup.GetPushedButtonType();
		}

		/// <summary>
		/// Refreshes the popup's item list before the open animation starts, so the entries are
		/// current while the popup opens.
		/// </summary>
		public void Open()
		{
			_popup.UpdateItemList();
			_popup.StartOpenAnimation();
		}

		public void Close()
		{
			_popup.StartCloseAnimation();
		}

		/// <summary>
		/// Returns false after Destroy instead of reaching the released popup.
		/// </summary>
		public bool IsActive()
		{
			if (_popup == null)
			{
				return false;
			}
			return _popup.IsActive();
		}

		/// <summary>
		/// Ignored after Destroy, like IsActive.
		/// </summary>
		public void SetEnableControl(bool b)
		{
			if (_popup != null)
			{
				_popup.SetEnabled(b);
			}
		}

		/// <summary>
		/// Returns the popup's current selection. Its elements carry the type and group fields that
		/// IsSkipFilter reads.
		/// </summary>
		public SortFilterTypeData[] GetFilterData()
		{
			return _popup.GetSelectDataArray();
		}

		public void SetFilterData(SortFilterTypeData[] filter)
		{
			_popup.SetSelectList(filter);
		}

		public void RestoreSelectedIndex()
		{
			_popup.RestoreSelectedIndex();
		}

		public int GetSelectedType()
		{
			return _popup.GetSelectedType();
		}
		/// <summary>
		/// Resets the selected index to 0 before clearing the selections.
		/// </summary>
		public void DeselectAll()
		{
			_popup.SetSelectedIndex(0);
			_popup.DeselectAll();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		/// <summary>
		/// The early return keeps a repeat call from resetting the popup and losing its entries.
		/// </summary>
		public void CreateRecipeFilterText()
		{
			if (_sortFilterType == SortFilterType.RecipeFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.RecipeFilter;

			// The same object as _message.fieldMessage, which some of the calls below read
			// directly.
			Message message = _message.fieldMessage;
			// Resets the popup with message 603 as title. This must come before any AddSortFilter
			// call.
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));

			// The select-all and deselect-all entries are added first, ahead of every filter
			// entry.
			_popup.AddAllSelectAndAllDeselect();

			// Category entries, all in group 0. Selecting several of them widens the result,
			// because any one of them passing keeps the item in that group.
			_popup.AddSortFilter((int)RecipeFilterType.NoneElemental, 0, message.GetMessage(1811), true);
			_popup.AddSortFilter((int)RecipeFilterType.UseItem, 0, message.GetMessage(1802));
			_popup.AddSortFilter((int)RecipeFilterType.Weapon, 0, message.GetMessage(1803));
			_popup.AddSortFilter((int)RecipeFilterType.Armor, 0, message.GetMessage(1804));
			// Unlike its neighbours, this label comes from blacksmithMessage.
			_popup.AddSortFilter((int)RecipeFilterType.Alchemy, 0, _message.blacksmithMessage.GetMessage(6));
			_popup.AddSortFilter((int)RecipeFilterType.Housing, 0, _message.fieldMessage.GetMessage(1879));
			_popup.AddSortFilter((int)RecipeFilterType.BuildupMaterial, 0, _message.fieldMessage.GetMessage(1882));
			_popup.AddSortFilter((int)RecipeFilterType.BuildingMaterial, 0, _message.fieldMessage.GetMessage(1883));

			// Only the elemental block gets its own group. The weapon, armor, alchemy and housing
			// blocks add to group 0 with the categories above.
			CreateItemElementalFilter();
			CreateItemWeaponFilter();
			CreateItemArmorFilter();
			CreateItemAlchemyFilter();
			CreateItemHousingFilter();
			// In its own group, so it is ANDed with the others. With Weapon and HaveAllMaterial
			// selected, an item must be a weapon and also have displayType HaveAllMaterial.
			_popup.AddSortFilter((int)RecipeFilterType.HaveAllMaterial, (int)FilterGroup.HaveAllMaterial, _message.itemSynthesisMenuMessage.GetMessage(1451), true);
		}

		/// <summary>
		/// The sort menu has no select-all entries and no group argument. Its keys are
		/// UIRecipeListData.SortType values, not RecipeFilterType.
		/// </summary>
		public void CreateRecipeSortText()
		{
			if (_sortFilterType == SortFilterType.RecipeSort)
			{
				return;
			}

			_sortFilterType = SortFilterType.RecipeSort;

			Message message = _message.itemSynthesisMenuMessage;
			// The title comes from fieldMessage (601), but the entry labels come from
			// itemSynthesisMenuMessage.
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			_popup.AddSortFilter((int)UIRecipeListData.SortType.Name, message.GetMessage(1401));
			_popup.AddSortFilter((int)UIRecipeListData.SortType.Rank, message.GetMessage(1402));
			_popup.AddSortFilter((int)UIRecipeListData.SortType.Get, message.GetMessage(1403));
			_popup.AddSortFilter((int)UIRecipeListData.SortType.Create, message.GetMessage(1404));
		}


		/// <summary>
		/// Adds the same eight group-0 category entries, with the same labels, that
		/// CreateRecipeFilterText adds inline.
		/// </summary>
		private void CreateItemCategoryFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.NoneElemental, 0, message.GetMessage(1811), true);
			_popup.AddSortFilter((int)RecipeFilterType.UseItem, 0, message.GetMessage(1802));
			_popup.AddSortFilter((int)RecipeFilterType.Weapon, 0, message.GetMessage(1803));
			_popup.AddSortFilter((int)RecipeFilterType.Armor, 0, message.GetMessage(1804));
			_popup.AddSortFilter((int)RecipeFilterType.Alchemy, 0, _message.blacksmithMessage.GetMessage(6));
			_popup.AddSortFilter((int)RecipeFilterType.Housing, 0, _message.fieldMessage.GetMessage(1879));
			_popup.AddSortFilter((int)RecipeFilterType.BuildupMaterial, 0, _message.fieldMessage.GetMessage(1882));
			_popup.AddSortFilter((int)RecipeFilterType.BuildingMaterial, 0, _message.fieldMessage.GetMessage(1883));
		}

		/// <summary>
		/// All five entries go in the Elemental group. An item passes this group if its element
		/// matches any selected entry. Dark is added before Earth, so the list order follows these
		/// calls and not the message numbers.
		/// </summary>
		private void CreateItemElementalFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.FireElemental, (int)FilterGroup.Elemental, message.GetMessage(1873), true);
			_popup.AddSortFilter((int)RecipeFilterType.WaterElemental, (int)FilterGroup.Elemental, message.GetMessage(1874));
			_popup.AddSortFilter((int)RecipeFilterType.WindElemental, (int)FilterGroup.Elemental, message.GetMessage(1875));
			_popup.AddSortFilter((int)RecipeFilterType.DarkElemental, (int)FilterGroup.Elemental, message.GetMessage(1877));
			_popup.AddSortFilter((int)RecipeFilterType.EarthElemental, (int)FilterGroup.Elemental, message.GetMessage(1876));
		}

		/// <summary>
		/// Ten weapon-type entries in group 0. Each maps to one ItemCategory in IsSkipRecipeFilter.
		/// </summary>
		private void CreateItemWeaponFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.Sword, 0, message.GetMessage(1821), true);
			_popup.AddSortFilter((int)RecipeFilterType.TwoHandSword, 0, message.GetMessage(1822));
			_popup.AddSortFilter((int)RecipeFilterType.Dagger, 0, message.GetMessage(1823));
			_popup.AddSortFilter((int)RecipeFilterType.Axe, 0, message.GetMessage(1824));
			_popup.AddSortFilter((int)RecipeFilterType.TwoHandAxe, 0, message.GetMessage(1825));
			_popup.AddSortFilter((int)RecipeFilterType.Mallet, 0, message.GetMessage(1829));
			_popup.AddSortFilter((int)RecipeFilterType.TwoHandMallet, 0, message.GetMessage(1830));
			_popup.AddSortFilter((int)RecipeFilterType.Spear, 0, message.GetMessage(1832));
			_popup.AddSortFilter((int)RecipeFilterType.TwoHandSpear, 0, message.GetMessage(1831));
			_popup.AddSortFilter((int)RecipeFilterType.Rod, 0, message.GetMessage(1878));
		}

		/// <summary>
		/// Armor-type entries in group 0. The BareHands entry accepts two categories; see
		/// IsSkipRecipeFilter.
		/// </summary>
		private void CreateItemArmorFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.BareHands, 0, message.GetMessage(1841), true);
			_popup.AddSortFilter((int)RecipeFilterType.Blade, 0, message.GetMessage(1842));
			_popup.AddSortFilter((int)RecipeFilterType.Top, 0, message.GetMessage(1843));
			_popup.AddSortFilter((int)RecipeFilterType.Bottom, 0, message.GetMessage(1844));
			_popup.AddSortFilter((int)RecipeFilterType.Helm, 0, message.GetMessage(1845));
			_popup.AddSortFilter((int)RecipeFilterType.HalfHelm, 0, message.GetMessage(1846));
			_popup.AddSortFilter((int)RecipeFilterType.FullFace, 0, message.GetMessage(1847));
			_popup.AddSortFilter((int)RecipeFilterType.Body, 0, message.GetMessage(1848));
			_popup.AddSortFilter((int)RecipeFilterType.Set, 0, message.GetMessage(1849));
			_popup.AddSortFilter((int)RecipeFilterType.FullSet, 0, message.GetMessage(1851));
			_popup.AddSortFilter((int)RecipeFilterType.Suits, 0, message.GetMessage(1871));
			_popup.AddSortFilter((int)RecipeFilterType.Shield, 0, message.GetMessage(1852));
		}


		/// <summary>
		/// Alchemy-material entries in group 0. Each matches one numbered Alchemy category.
		/// </summary>
		private void CreateItemAlchemyFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyBone, 0, message.GetMessage(1860), true);
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyScale, 0, message.GetMessage(1861));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyFluid, 0, message.GetMessage(1862));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyCloth, 0, message.GetMessage(1863));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemySkin, 0, message.GetMessage(1864));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyWood, 0, message.GetMessage(1865));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyPlant, 0, message.GetMessage(1866));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyStone, 0, message.GetMessage(1867));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyGem, 0, message.GetMessage(1868));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyAlchemy, 0, message.GetMessage(1869));
			_popup.AddSortFilter((int)RecipeFilterType.AlchemyOther, 0, message.GetMessage(1870));
		}

		/// <summary>
		/// HousingItem runs the same test as the Housing category entry; Furniture checks an exact
		/// category.
		/// </summary>
		private void CreateItemHousingFilter()
		{
			Message message = _message.fieldMessage;
			_popup.AddSortFilter((int)RecipeFilterType.HousingItem, 0, message.GetMessage(1880), true);
			_popup.AddSortFilter((int)RecipeFilterType.Furniture, 0, message.GetMessage(1881));
		}

		/// <summary>
		/// フィルター対象外か検査する(trueで対象外)
		/// </summary>
		public static bool IsSkipFilter(UIRecipeListData.DisplayType displayType, ItemData itemData, SortFilterTypeData[] filterList)
		{
			// An empty selection hides nothing.
			if (filterList.Length == 0)
			{
				return false;
			}

			bool isSkip = false;

			SortFilterTypeData[] filter = filterList;
			// Each group is checked on its own, and every group that has a selected entry must
			// accept the item. An entry whose group is below 0 or at least Max is never looked at.
			for (int i = 0; i < (int)FilterGroup.Max; i++)
			{
				// Starts as true and turns false as soon as one entry in this group accepts the
				// item. If every entry rejects it, the last result, true, remains.
				bool skip = true;
				bool has = false;
				for (int j = 0; j < filter.Length; j++)
				{
					SortFilterTypeData data = filter[j];
					if (data.group != i)
					{
						continue;
					}

					has = true;
					skip = IsSkipRecipeFilter((RecipeFilterType)data.type, displayType, itemData);
					// Once one entry accepts the item, the rest of the group no longer matters.
					if (skip == false)
					{
						break;
					}
				}

				// A group with no selected entries puts no condition on the item.
				if(has == false)
				{
					skip = false;
				}

				// One rejecting group is enough to hide the item. Example: Weapon (group 0) and
				// FireElemental (group 1) are selected. A fire sword passes group 0 at Weapon and
				// group 1 at Fire; group 2 has no entries, so the result is false. A water sword
				// fails group 1, so the result is true.
				if (skip)
				{
					isSkip = true;
					break;
				}
			}

			return isSkip;
		}

		/// <summary>
		/// フィルター種別に対象外か
		/// </summary>
		public static bool IsSkipRecipeFilter(RecipeFilterType filterType, UIRecipeListData.DisplayType displayType, ItemData itemData)
		{
			// Starts as false, so a filterType with no matching branch below never hides an item.
			bool isSkip = false;

			// Keeps only items that have no element.
			if (filterType == RecipeFilterType.NoneElemental)
			{
				if (itemData.elementalType != ElementalType.None)
				{
					isSkip = true;
				}

			}

			else if (filterType == RecipeFilterType.UseItem)
			{
				// Keeps only the Cosume category, under the enum name as it stands.
				if (itemData.itemCategory != ItemCategory.Cosume)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Weapon)
			{
				// Weapon, Armor, Alchemy and Housing use ItemData predicates instead of comparing
				// against a single category.
				isSkip = (itemData.IsWeapon() == false);
			}
			else if (filterType == RecipeFilterType.Armor)
			{
				isSkip = (itemData.IsArmor() == false);
			}
			else if (filterType == RecipeFilterType.Alchemy)
			{
				isSkip = itemData.IsAlchemyMaterial() == false;
			}
			else if (filterType == RecipeFilterType.Housing || filterType == RecipeFilterType.HousingItem)
			{
				isSkip = itemData.IsHousing() == false;
			}
			else if (filterType == RecipeFilterType.FireElemental)
			{
				if (itemData.elementalType != ElementalType.Fire)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.WaterElemental)
			{
				if (itemData.elementalType != ElementalType.Water)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.WindElemental)
			{
				if (itemData.elementalType != ElementalType.Wind)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.EarthElemental)
			{
				if (itemData.elementalType != ElementalType.Earth)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.DarkElemental)
			{
				if (itemData.elementalType != ElementalType.Dark)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Sword)
			{
				if (itemData.itemCategory != ItemCategory.Sword)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.TwoHandSword)
			{
				if (itemData.itemCategory != ItemCategory.TwoHandSword)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Dagger)
			{
				if (itemData.itemCategory != ItemCategory.Dagger)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Axe)
			{
				if (itemData.itemCategory != ItemCategory.Axe)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.TwoHandAxe)
			{
				if (itemData.itemCategory != ItemCategory.TwoHandAxe)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Mallet)
			{
				if (itemData.itemCategory != ItemCategory.Mallet)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.TwoHandMallet)
			{
				if (itemData.itemCategory != ItemCategory.TwoHandMallet)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Spear)
			{
				if (itemData.itemCategory != ItemCategory.Spear)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.TwoHandSpear)
			{
				if (itemData.itemCategory != ItemCategory.TwoHandSpear)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Rod)
			{
				if (itemData.itemCategory != ItemCategory.Rod)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Bow)
			{
				if (itemData.itemCategory != ItemCategory.Bow)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.BareHands)
			{
				// Accepts either of two categories, BareHands or Hands.
				if (itemData.itemCategory != ItemCategory.BareHands && itemData.itemCategory != ItemCategory.Hands)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Blade)
			{
				if (itemData.itemCategory != ItemCategory.Blade)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Top)
			{
				if (itemData.itemCategory != ItemCategory.Top)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Bottom)
			{
				if (itemData.itemCategory != ItemCategory.Bottom)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.HalfHelm)
			{
				if (itemData.itemCategory != ItemCategory.HalfHelm)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.FullFace)
			{
				if (itemData.itemCategory != ItemCategory.FullFace)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Helm)
			{
				if (itemData.itemCategory != ItemCategory.Helm)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Body)
			{
				if (itemData.itemCategory != ItemCategory.Body)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Set)
			{
				if (itemData.itemCategory != ItemCategory.Set)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.FullSet)
			{
				if (itemData.itemCategory != ItemCategory.FullSet)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Suits)
			{
				if (itemData.itemCategory != ItemCategory.Suits)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Shield)
			{
				if (itemData.itemCategory != ItemCategory.Shield)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.HeadAccessory)
			{
				if (itemData.itemCategory != ItemCategory.HeadAccessory)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.Accessory)
			{
				if (itemData.itemCategory != ItemCategory.Accessory)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyBone)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy01Bone)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyScale)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy02Scale)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyFluid)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy03Fluid)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyCloth)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy04Cloth)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemySkin)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy05Skin)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyWood)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy06Wood)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyPlant)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy07Plant)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyStone)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy08Stone)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyGem)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy09Gem)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyAlchemy)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy10Alchemy)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.AlchemyOther)
			{
				if (itemData.itemCategory != ItemCategory.Alchemy11Other)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.HaveAllMaterial)
			{
				if (displayType != UIRecipeListData.DisplayType.HaveAllMaterial)
				{
					isSkip = true;
				}
			}
			else if (filterType == RecipeFilterType.BuildupMaterial)
			{
				// The remaining branches keep the item only when its category matches exactly.
				isSkip = itemData.itemCategory != ItemCategory.Buildup;
			}
			else if (filterType == RecipeFilterType.BuildingMaterial)
			{
				isSkip = itemData.itemCategory != ItemCategory.BuildingMaterial;
			}
			else if (filterType == RecipeFilterType.Furniture)
			{
				isSkip = itemData.itemCategory != ItemCategory.Furniture;
			}
			else if (filterType == RecipeFilterType.EquipSlotCore)
			{
				isSkip = itemData.itemCategory != ItemCategory.EquipSlotCore;
			}
			else if (filterType == RecipeFilterType.EquipSlotExpandTool)
			{
				isSkip = itemData.itemCategory != ItemCategory.EquipSlotExpandTool;
			}

			// True means the item is hidden for this single entry; IsSkipFilter combines these
			// results across groups.
			return isSkip;
		}
	}
}
