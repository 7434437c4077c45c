namespace Briletro
{
	/// <summary>
	/// Wraps one LegacyUISortFilterPopup for the held skill list (SkillMenuMain, UISkillListMenu):
	/// the sort list (tags are HaveSkillSortType values) or the filter list (rank of the job that
	/// teaches the skill, usable / not usable now), and the filter test the list runs on each skill.
	/// </summary>
	public class LegacyUISortFilterSkill
	{
		public enum FilterGroup
		{
			JobRank,
			Usable,
			Max,
		}

		public enum SkillFilterType
		{
			JobRank1 = 1,
			JobRank2 = 2,
			JobRank3 = 3,
			JobRank4 = 4,
			JobRank5 = 5,
			Usable = 10,
			NotUsable = 11,
		}

		enum SortFilterType
		{
			None,
			SkillSort,
			SkillFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		SortFilterType _sortFilterType;

		public LegacyUISortFilterSkill(SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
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

		public int GetSelectedType()
		{
			return _popup.GetSelectedType();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			_popup.SetSelectedIndexByTag(tag);
		}

		/// <summary>
		/// Built once per wrapper; the guard stops duplicate options on repeated calls.
		/// </summary>
		public void CreateSkillSortText()
		{
			if (_sortFilterType == SortFilterType.SkillSort)
			{
				return;
			}
			_sortFilterType = SortFilterType.SkillSort;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(601));
			Message msg = _message.skillMenuMessage;
			for (int i = (int)HaveSkillSortType.ObtainedTimeAsc; i <= (int)HaveSkillSortType.CostDesc; i++)
			{
				_popup.AddSortFilter(i, msg.GetMessage(701 + i));
			}
		}

		public void CreateSkillFilterText()
		{
			if (_sortFilterType == SortFilterType.SkillFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.SkillFilter;

			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			Message msg = _message.skillMenuMessage;
			_popup.AddSortFilter((int)SkillFilterType.JobRank1, (int)FilterGroup.JobRank, msg.GetMessage(721), true);
			_popup.AddSortFilter((int)SkillFilterType.JobRank2, (int)FilterGroup.JobRank, msg.GetMessage(722));
			_popup.AddSortFilter((int)SkillFilterType.JobRank3, (int)FilterGroup.JobRank, msg.GetMessage(723));
			_popup.AddSortFilter((int)SkillFilterType.JobRank4, (int)FilterGroup.JobRank, msg.GetMessage(724));
			_popup.AddSortFilter((int)SkillFilterType.JobRank5, (int)FilterGroup.JobRank, msg.GetMessage(725));
			_popup.AddSortFilter((int)SkillFilterType.Usable, (int)FilterGroup.Usable, msg.GetMessage(726), true);
			_popup.AddSortFilter((int)SkillFilterType.NotUsable, (int)FilterGroup.Usable, msg.GetMessage(727));
			_popup.AddAllSelectAndAllDeselect();
		}

		/// <summary>
		/// フィルター対象外か検査する(trueで対象外). Groups are ANDed, entries within a group ORed;
		/// a group with no selected entry filters nothing. learnJobRank is the rank of the job that
		/// teaches the skill, canUse whether the character can use it with its weapon and job now.
		/// The job family table is passed for a job group the popup does not offer.
		/// </summary>
		public static bool IsSkipSkillFilter(SkillData skillData, int learnJobId, int learnJobRank, bool canUse, MasterJobFamilyRelationData masterJobFamilyRelationData, SortFilterTypeData[] filterList)
		{
			if (filterList.Length == 0)
			{
				return false;
			}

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
					if (IsMatch((SkillFilterType)data.type, learnJobRank, canUse))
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

		private static bool IsMatch(SkillFilterType type, int learnJobRank, bool canUse)
		{
			switch (type)
			{
				case SkillFilterType.Usable:
					return canUse;
				case SkillFilterType.NotUsable:
					return !canUse;
				default:
					return learnJobRank == (int)type;
			}
		}
	}
}
