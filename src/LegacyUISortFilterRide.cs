/*
 * Sets up one LegacyUISortFilterPopup as either the ride sort list or the ride filter list, passes
 * its results through, and tests a ride against a filter selection. The Create methods fill the
 * popup's entries; Open then lays out the buttons and starts the animation. Update forwards the
 * per-frame input handling, and GetPushedButtonType reports a decision or cancel in that frame.
 * GetFilterData returns the chosen entries for IsSkipFilter, and SetFilterData restores a saved
 * selection as the committed one.
 */
namespace Briletro
{
	/// <summary>
	/// Wraps one LegacyUISortFilterPopup for the ride list (RideMenuMain): the sort list (tags are
	/// RideSortType values) or the filter list (rank 1-5, held / not held), and the filter test
	/// UIRideDataList runs on each ride.
	/// </summary>
	public class LegacyUISortFilterRide
	{
		public enum FilterGroup
		{
			Rank,
			Holding,
			Max,
		}

		public enum RideFilterType
		{
			Rank1 = 1,
			Rank2 = 2,
			Rank3 = 3,
			Rank4 = 4,
			Rank5 = 5,
			Holding = 10,
			NotHolding = 11,
		}

		enum SortFilterType
		{
			None,
			RideSort,
			RideFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		/// <summary>
		/// Records which list the popup holds, so a Create call for the same list skips a rebuild
		/// that would clear the current selection.
		/// </summary>
		SortFilterType _sortFilterType;

		public LegacyUISortFilterRide(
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
			// No other method may be called after Destroy, since the popup field is then null.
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
			// The buttons are created here rather than in the Create methods, so Open must come
			// before the popup's Update can see any presses.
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

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		public void CreateSortText()
		{
			if (_sortFilterType == SortFilterType.RideSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.RideSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.rideMessage;
			// In a sort popup, IdAsc is added first and so starts selected.
			_popup.AddSortFilter((int)RideSortType.IdAsc, msg.GetMessage(701));
			_popup.AddSortFilter((int)RideSortType.IdDesc, msg.GetMessage(702));
			_popup.AddSortFilter((int)RideSortType.RankAsc, msg.GetMessage(703));
			_popup.AddSortFilter((int)RideSortType.RankDesc, msg.GetMessage(704));
			_popup.AddSortFilter((int)RideSortType.LevelAsc, msg.GetMessage(705));
			_popup.AddSortFilter((int)RideSortType.LevelDesc, msg.GetMessage(706));
		}

		/// <summary>
		/// Built once per wrapper, like CreateSortText.
		/// </summary>
		public void CreateFilterText()
		{
			if (_sortFilterType == SortFilterType.RideFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.RideFilter;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			Message msg = _message.rideMessage;
			// The newLine flags on Rank1 and Holding put the two groups on separate rows.
			_popup.AddSortFilter((int)RideFilterType.Rank1, (int)FilterGroup.Rank, msg.GetMessage(711), true);
			_popup.AddSortFilter((int)RideFilterType.Rank2, (int)FilterGroup.Rank, msg.GetMessage(712));
			_popup.AddSortFilter((int)RideFilterType.Rank3, (int)FilterGroup.Rank, msg.GetMessage(713));
			_popup.AddSortFilter((int)RideFilterType.Rank4, (int)FilterGroup.Rank, msg.GetMessage(714));
			_popup.AddSortFilter((int)RideFilterType.Rank5, (int)FilterGroup.Rank, msg.GetMessage(715));
			_popup.AddSortFilter((int)RideFilterType.Holding, (int)FilterGroup.Holding, msg.GetMessage(716), true);
			_popup.AddSortFilter((int)RideFilterType.NotHolding, (int)FilterGroup.Holding, msg.GetMessage(717));
			_popup.AddAllSelectAndAllDeselect();
		}

		/// <summary>
		/// フィルター対象外か検査する(trueで対象外). Groups are ANDed, entries within a group ORed;
		/// a group with no selected entry filters nothing.
		/// </summary>
		public static bool IsSkipFilter(CharacterRideGrowth rideGrowth, bool isHolding, SortFilterTypeData[] filterList)
		{
			// An empty selection keeps every ride.
			if (filterList.Length == 0)
			{
				return false;
			}

			// For example, with Rank2, Rank3 and Holding chosen, a held rank-3 ride is kept while
			// a held rank-1 ride fails the Rank group and is skipped; with only NotHolding chosen,
			// every rank passes because the Rank group has no entry.
			for (int i = 0; i < (int)FilterGroup.Max; i++)
			{
				bool has = false;
				bool pass = false;
				for (int j = 0; j < filterList.Length; j++)
				{
					SortFilterTypeData data = filterList[j];
					if (data.group != i)
					{
						continue;
					}
					has = true;
					if (IsMatch((RideFilterType)data.type, rideGrowth, isHolding))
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

		private static bool IsMatch(RideFilterType type, CharacterRideGrowth rideGrowth, bool isHolding)
		{
			switch (type)
			{
				case RideFilterType.Holding:
					return isHolding;
				case RideFilterType.NotHolding:
					return !isHolding;
				default:
					// The rank filter types have values 1-5, equal to the rank each one keeps.
					return rideGrowth.rank == (int)type;
			}
		}
	}
}
