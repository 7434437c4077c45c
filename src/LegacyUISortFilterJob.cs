namespace Briletro
{
	/// <summary>
	/// Wraps one LegacyUISortFilterPopup for the job lists (SkillMenuMain's job list,
	/// LegacyUIStatusDetailWindow's job tab): the filter list (job rank 1-5), and the filter test
	/// the lists run on each job.
	/// </summary>
	public class LegacyUISortFilterJob
	{
		public enum FilterGroup
		{
			JobRank,
			Max,
		}

		public enum JobFilterType
		{
			JobRank1 = 1,
			JobRank2 = 2,
			JobRank3 = 3,
			JobRank4 = 4,
			JobRank5 = 5,
		}

		enum SortFilterType
		{
			None,
			JobFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterJob(SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;
			_popup = new LegacyUISortFilterPopup(type, uiCanvas, message, uiCreator);
			_popup.SetActive(false);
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

		/// <summary>
		/// Built once per wrapper; the guard stops duplicate options on repeated calls.
		/// </summary>
		public void CreateJobFilterText()
		{
			if (_sortFilterType == SortFilterType.JobFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.JobFilter;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			Message msg = _message.skillMenuMessage;
			_popup.AddSortFilter((int)JobFilterType.JobRank1, (int)FilterGroup.JobRank, msg.GetMessage(721), true);
			_popup.AddSortFilter((int)JobFilterType.JobRank2, (int)FilterGroup.JobRank, msg.GetMessage(722));
			_popup.AddSortFilter((int)JobFilterType.JobRank3, (int)FilterGroup.JobRank, msg.GetMessage(723));
			_popup.AddSortFilter((int)JobFilterType.JobRank4, (int)FilterGroup.JobRank, msg.GetMessage(724));
			_popup.AddSortFilter((int)JobFilterType.JobRank5, (int)FilterGroup.JobRank, msg.GetMessage(725));
			_popup.AddAllSelectAndAllDeselect();
		}

		/// <summary>
		/// フィルター対象外か検査する(trueで対象外): with any rank selected, a job of another rank
		/// is left out. The job family table is passed for a family group the popup does not offer.
		/// </summary>
		public static bool IsSkipFilter(JobData jobData, MasterJobFamilyRelationData masterJobFamilyRelationData, SortFilterTypeData[] filterList)
		{
			bool has = false;
			for (int i = 0; i < filterList.Length; i++)
			{
				if (filterList[i].group != (int)FilterGroup.JobRank)
				{
					continue;
				}
				has = true;
				if (filterList[i].type == jobData.rank)
				{
					return false;
				}
			}
			return has;
		}
	}
}
