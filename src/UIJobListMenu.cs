using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ジョブ一覧: the jobs the shown character holds with their levels (the current one marked),
	/// as far as the job filters let them through; JobFilterButton opens the filter popup,
	/// JobListClose closes the list.
	/// </summary>
	public class UIJobListMenu : StatusMenuPanel
	{
		public delegate void OnPointerUpCallBack();

		public OnPointerUpCallBack pointerUpFilterButtonCallBack;

		private StatusMenuContext _menuContext;
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		private bool _pushedClose;

		public UIJobListMenu(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "JobListMenu", menuContext.message.statusMenuMessage.GetMessage(10), 512f, 540f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetFilterList(SortFilterTypeData[] filterList) { _filterList = filterList; }
		public SortFilterTypeData[] GetFilterList() { return _filterList; }

		public bool GetPushedFlagCloseButton() { return _pushedClose; }

		public void Close()
		{
			if (IsActive())
			{
				StartCloseAnimation();
			}
		}

		/// <summary>
		/// 一覧の作り直し: one line per held job ("> " on the current job), those of a rank the
		/// filters leave out skipped.
		/// </summary>
		public void UpdateItemList(Character character, CharacterStatus status)
		{
			Clear();
			AddButton("JobFilterButton", _menuContext.message.fieldMessage.GetMessage(604));
			AddButton("JobListClose", _menuContext.message.statusMenuMessage.GetMessage(11));
			foreach (CharacterJobStatus job in status.jobData.jobList)
			{
				JobData jobData = _menuContext.masterDatas.masterJobData.GetById(job.jobId);
				if (jobData == null || LegacyUISortFilterStatus.IsSkipJobFilter(jobData, _filterList))
				{
					continue;
				}
				AddLine((job.jobId == status.growth.jobId ? "> " : "") + jobData.jobName + " Lv." + job.jobLv);
			}
		}

		public void Update()
		{
			_pushedClose = false;
			int pushed = GetPushedButtonIndex();
			if (pushed == 0)
			{
				SoundManager.PlaySE(1004);
				if (pointerUpFilterButtonCallBack != null)
				{
					pointerUpFilterButtonCallBack();
				}
			}
			else if (pushed == 1)
			{
				SoundManager.PlaySE(1001);
				_pushedClose = true;
			}
		}
	}
}
