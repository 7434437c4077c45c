/*
 * Gives the partner build-up screen one popup that holds either a sort list or a filter list, plus
 * a static test that decides which items a chosen filter hides. Each Create method records the
 * list it built in _sortFilterType and rebuilds only when the other list was built last.
 * Alternating between sort and filter therefore refills the popup each time. GetFilterData and
 * SetFilterData pass the selection array out and back in. IsSkipPartnerBuildUpFilter uses no
 * instance state.
 */
namespace Briletro
{
	public class LegacyUISortFilterPartnerBuildUp
	{
		enum SortFilterType
		{
			None,
			PartnerBuildUpSort,
			PartnerBuildUpFilter,
		}

		FieldMessageResource _message;
        LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterPartnerBuildUp(
			SortFilterTypeCategory type,
			UICanvas uiCanvas, 
			FieldMessageResource message,
			LegacyUICreator uiCreator)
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
			_message = null;
		}

		public void Update()
		{
			_popup.Update();
		}

		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType()
		{
			return _popup.GetPushedButtonType();
		}

		public void Open()
		{
			_popup.UpdateItemList();
			_popup.StartOpenAnimation();
		}

		public void Close()
		{
			_popup.StartCloseAnimation();
		}

		public bool IsActive()
		{
			return _popup.IsActive();
		}

		public void SetEnableControl(bool b)
		{
			_popup.SetEnabled(b);
		}

		public void RestoreSelectedIndex()
		{
			_popup.RestoreSelectedIndex();
		}

		public SortFilterTypeData[] GetFilterData()
		{
			return _popup.GetSelectDataArray();
		}

		public void SetFilterData(SortFilterTypeData[] list)
		{
			_popup.SetSelectList(list);
		}

		public int GetSelectedType()
		{
			return _popup.GetSelectedType();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		public void CreatePartnerBuildUpSortText()
		{
			if (_sortFilterType == SortFilterType.PartnerBuildUpSort)
			{
				return;
			}
			// Recording the type here lets the filter method detect the switch and rebuild.
			_sortFilterType = SortFilterType.PartnerBuildUpSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			CreateItemSort();
		}

		public void CreatePartnerBuildUpFilterText()
		{
			if (_sortFilterType == SortFilterType.PartnerBuildUpFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.PartnerBuildUpFilter;

			Message msg = _message.fieldMessage;
			_popup.InitSortFilter(msg.GetMessage(603));

			// Tags are added in the order 1, 2, 4, 3, 5, so list position and tag differ for the
			// third and fourth entries.
			_popup.AddAllSelectAndAllDeselect();
			_popup.AddSortFilter(1,
				msg.GetMessage(1101), true);
			_popup.AddSortFilter(
				2, msg.GetMessage(1107));
			_popup.AddSortFilter(
				4, msg.GetMessage(1108));
			_popup.AddSortFilter(
				3, msg.GetMessage(1109));
			_popup.AddSortFilter(
				5, msg.GetMessage(1110));
		}

		/// <summary>
		/// Adds six sort entries tagged 0 to 5 from fieldMessage ids 5801 to 5806. Its only call
		/// comes after InitSortFilter has set the title.
		/// </summary>
		void CreateItemSort()
		{
			Message msg = _message.fieldMessage;
			_popup.AddSortFilter(0, msg.GetMessage(5801));
			_popup.AddSortFilter(1, msg.GetMessage(5802));
			_popup.AddSortFilter(2, msg.GetMessage(5803));
			_popup.AddSortFilter(3, msg.GetMessage(5804));
			_popup.AddSortFilter(4, msg.GetMessage(5805));
			_popup.AddSortFilter(5, msg.GetMessage(5806));
		}

		/// <summary>
		/// Returns false to keep the item and true to skip it. Only itemEffects[0] is compared, so
		/// the array needs at least one element. For example, Power with a first effect of
		/// AddPartnerMagicAttack breaks and returns true, while any filter type outside the five
		/// cases returns false.
		/// </summary>
		public static bool IsSkipPartnerBuildUpFilter(
			PartnerBuildUpFilterType filterType, ItemData itemData)
		{
			switch (filterType)
			{
			case PartnerBuildUpFilterType.Life:
				if (itemData.itemEffects[0].type == 
					CommandEffectType.AddPartnerMaxHp)
				{
					return false;
				}
				break;

			case PartnerBuildUpFilterType.Power:
				if (itemData.itemEffects[0].type == 
					CommandEffectType.AddPartnerPhysicalAttack)
				{
					return false;
				}
				break;

			case PartnerBuildUpFilterType.MagicPower:
				if (itemData.itemEffects[0].type == 
					CommandEffectType.AddPartnerMagicAttack)
				{
					return false;
				}
				break;

			case PartnerBuildUpFilterType.Vitality:
				if (itemData.itemEffects[0].type == 
					CommandEffectType.AddPartnerPhysicalDefense)
				{
					return false;
				}
				break;

			case PartnerBuildUpFilterType.MagicVitality:
				if (itemData.itemEffects[0].type == 
					CommandEffectType.AddPartnerMagicDefense)
				{
					return false;
				}
				break;

			default:
				return false;
			}
			return true;
		}
	}
}
