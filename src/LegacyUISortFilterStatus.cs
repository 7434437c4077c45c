/*
 * Builds the status menu's two filter lists in one popup and decides whether a job passes the rank
 * filter. A list is built by CreateJobFilterText or CreatePassiveSkillFilterText, shown with Open
 * and polled with Update and GetPushedButtonType. Its chosen entries come back from GetFilterData,
 * and IsSkipJobFilter tests each job against them.
 */
namespace Briletro
{
	/// <summary>
	/// Wraps one LegacyUISortFilterPopup for the status menu: the job list's filter (job rank 1-5)
	/// and the profile's passive skill filter (skills of the character, skills of a job, the
	/// equipment's abilities).
	/// </summary>
	public class LegacyUISortFilterStatus
	{
		/// <summary>
		/// The int of each group is what the popup stores as SortFilterTypeData.group, and
		/// IsSkipJobFilter only looks at JobRank.
		/// </summary>
		public enum FilterGroup
		{
			JobRank,
			PassiveKind,
			Max,
		}

		public enum StatusFilterType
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
			PassiveFilter,
		}

		FieldMessageResource _message;
		LegacyUISortFilterPopup _popup;
		/// <summary>
		/// Records which list the popup now holds; CreateJobFilterText checks it, so a second call
		/// keeps the built list and its selections.
		/// </summary>
		SortFilterType _sortFilterType;

		public LegacyUISortFilterStatus(SortFilterTypeCategory type, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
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

		public void Open()
		{
			_popup.UpdateItemList();
			_popup.StartOpenAnimation();
		}

		public void Close()
		{
			_popup.StartCloseAnimation();
		}

		//! ジョブ一覧の絞り込み (ランク).
		public void CreateJobFilterText()
		{
			if (_sortFilterType == SortFilterType.JobFilter)
			{
				return;
			}
			_sortFilterType = SortFilterType.JobFilter;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			for (int rank = 1; rank <= 5; rank++)
			{
				// Each entry's tag is the rank itself, and IsSkipJobFilter compares that tag with
				// jobData.rank. The label is built here rather than read from the message table,
				// so rank 3 reads "Rank 3".
				_popup.AddSortFilter(rank, (int)FilterGroup.JobRank, "Rank " + rank, rank == 1);
			}
			_popup.AddAllSelectAndAllDeselect();
		}

		//! 特技の絞り込み (キャラ, ジョブ, 装備のアビリティ). isSecond: the later network versions' texts.
		public void CreatePassiveSkillFilterText(bool isSecond)
		{
			// This method has no early return, so each call rebuilds the list, and a call with a
			// different isSecond replaces the Character text.
			_sortFilterType = SortFilterType.PassiveFilter;
			_popup.InitSortFilter(_message.fieldMessage.GetMessage(603));
			Message msg = _message.statusMenuMessage;
			_popup.AddSortFilter((int)PassiveSkillFilterType.Character, (int)FilterGroup.PassiveKind, msg.GetMessage(isSecond ? 3119 : 1), true);
			_popup.AddSortFilter((int)PassiveSkillFilterType.Job, (int)FilterGroup.PassiveKind, msg.GetMessage(4));
			_popup.AddSortFilter((int)PassiveSkillFilterType.Ability, (int)FilterGroup.PassiveKind, msg.GetMessage(3126));
		}

		/// <summary>
		/// フィルター対象外か (trueで対象外): with rank filters chosen, a job of another rank.
		/// </summary>
		public static bool IsSkipJobFilter(JobData jobData, SortFilterTypeData[] filterList)
		{
			// Entries of other groups are ignored. With rank 2 and rank 4 chosen, a rank 3 job
			// sets has but never matches, so it is skipped. An empty list, or one with no rank
			// entries, leaves has false and skips nothing.
			bool has = false;
			foreach (SortFilterTypeData data in filterList)
			{
				if (data.group != (int)FilterGroup.JobRank)
				{
					continue;
				}
				has = true;
				if (data.type == jobData.rank)
				{
					return false;
				}
			}
			return has;
		}
	}
}
