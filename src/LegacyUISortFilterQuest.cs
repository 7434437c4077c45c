/*
 * Drives the quest screen's popup, which shows one of three lists: a two-entry sort, a three-entry
 * filter, or a grouped event filter. Each Create method returns early if its own list is already
 * built. Otherwise it records the new type and rebuilds the popup under a title message. Both
 * filter lists begin with an all-select and all-deselect control. GetFilterData and SetFilterData
 * move the selection array out and back in so callers can keep it.
 */
namespace Briletro
{
	public class LegacyUISortFilterQuest
	{
		enum SortFilterType
		{
			None,
			QuestSort,
			QuestFilter,
			QuestEventFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		/// <summary>
		/// These are the group ids that the event filter passes to the popup: Type is 0, Level is 1
		/// and Reward is 2. Max is 3, the number of groups.
		/// </summary>
		public enum FilterGroup
		{
			Type,
			Level,
			Reward,
			Max,
		};

		public LegacyUISortFilterQuest(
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

		public void CreateQuestSortText()
		{
			if (_sortFilterType == SortFilterType.QuestSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.QuestSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.questMenuMessage;
			_popup.AddSortFilter(0, msg.GetMessage(1401));
			_popup.AddSortFilter(1, msg.GetMessage(1402));
		}

		public void CreateQuestFilterText()
		{
			if (_sortFilterType == SortFilterType.QuestFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.QuestFilter;

			Message msg = _message.questMenuMessage;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));

			_popup.AddAllSelectAndAllDeselect();
			// Only the first entry is added with the extra true argument. Tags 1 to 3 follow
			// display order.
			_popup.AddSortFilter(1, msg.GetMessage(1451), true);
			_popup.AddSortFilter(2, msg.GetMessage(1452));
			_popup.AddSortFilter(3, msg.GetMessage(1453));
		}

		public void CreateQuestEventFilterText()
		{
			if (_sortFilterType == SortFilterType.QuestEventFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.QuestEventFilter;

			// Reward labels are read from skillMenuMessage, while the type and level labels come
			// from questMenuMessage.
			Message skillMsg = _message.skillMenuMessage;
			Message msg = _message.questMenuMessage;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			_popup.AddAllSelectAndAllDeselect();
			// Tags run from 1 to 14 across the groups: Type holds 1 to 3, Level holds 4 to 8 and
			// Reward holds 9 to 14. Each group's first entry is the one added with true.
			_popup.AddSortFilter(1, 
				(int)FilterGroup.Type, msg.GetMessage(5017), true);
			_popup.AddSortFilter(2,
				(int)FilterGroup.Type, msg.GetMessage(5018));
			_popup.AddSortFilter(3,
				(int)FilterGroup.Type, msg.GetMessage(5024));
			_popup.AddSortFilter(4,
				(int)FilterGroup.Level, msg.GetMessage(5012), true);
			_popup.AddSortFilter(5,
				(int)FilterGroup.Level, msg.GetMessage(5013));
			_popup.AddSortFilter(6,
				(int)FilterGroup.Level, msg.GetMessage(5014));
			_popup.AddSortFilter(7,
				(int)FilterGroup.Level, msg.GetMessage(5015));
			_popup.AddSortFilter(8,
				(int)FilterGroup.Level, msg.GetMessage(5016));
			// Reward message ids are out of ascending order: tag 9 uses 1107 and tag 10 uses 1101.
			_popup.AddSortFilter(9,
				(int)FilterGroup.Reward, skillMsg.GetMessage(1107), true);
			_popup.AddSortFilter(10,
				(int)FilterGroup.Reward, skillMsg.GetMessage(1101));
			_popup.AddSortFilter(11,
				(int)FilterGroup.Reward, skillMsg.GetMessage(1102));
			_popup.AddSortFilter(12,
				(int)FilterGroup.Reward, skillMsg.GetMessage(1103));
			_popup.AddSortFilter(13,
				(int)FilterGroup.Reward, skillMsg.GetMessage(1104));
			_popup.AddSortFilter(14,
				(int)FilterGroup.Reward, skillMsg.GetMessage(4001));
		}
	}
}
