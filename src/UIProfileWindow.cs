using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// プロフィール: the shown character's name, job and level, its status values and (for the
	/// player's own character) its one-line profile, with the buttons to edit the profile
	/// (MoodButton), open the job list (JobButton) and filter the passive skills (PassiveFilterButton).
	/// </summary>
	public class UIProfileWindow : StatusMenuPanel
	{
		public delegate void OnPointerUpCallBack();

		private static readonly LegacyUIStatusWindow.StatusType[] ShowStatusList =
		{
			LegacyUIStatusWindow.StatusType.Exp,
			LegacyUIStatusWindow.StatusType.NextExp,
			LegacyUIStatusWindow.StatusType.TotalPower,
			LegacyUIStatusWindow.StatusType.HitPoint,
			LegacyUIStatusWindow.StatusType.Attack,
			LegacyUIStatusWindow.StatusType.Defense,
			LegacyUIStatusWindow.StatusType.MagicAttack,
			LegacyUIStatusWindow.StatusType.MagicDefense,
		};

		private StatusMenuContext _menuContext;
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		private OnPointerUpCallBack _passiveFilterCallBack;
		private bool _pushedMood;
		private bool _pushedJob;

		public UIProfileWindow(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "ProfileWindow", menuContext.message.statusMenuMessage.GetMessage(1), 512f, 540f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void SetOnPointerUpPassiveFilterButtonCallBack(OnPointerUpCallBack callBack)
		{
			_passiveFilterCallBack = callBack;
		}

		public void SetFilterList(SortFilterTypeData[] filterList) { _filterList = filterList; }
		public SortFilterTypeData[] GetFilterList() { return _filterList; }

		public bool GetPushedEditMoodButton() { return _pushedMood; }
		public bool GetPushedJobButon() { return _pushedJob; }

		public new void StartOpenAnimation()
		{
			SetProfile();
			base.StartOpenAnimation();
		}

		/// <summary>
		/// 表示の作り直し from the context's current character.
		/// </summary>
		public void SetProfile()
		{
			Message message = _menuContext.message.statusMenuMessage;
			CharacterData characterData = _menuContext.currentCharacterData;
			CharacterStatus status = _menuContext.currentCharacterStatus;
			Clear();
			if (characterData != null)
			{
				JobData jobData = _menuContext.masterDatas.masterJobData.GetById(status.growth.jobId);
				AddLine(characterData.name);
				AddLine((jobData != null ? jobData.jobName : string.Empty) + " Lv." + status.growth.baseLevel);
			}
			for (int i = 0; i < ShowStatusList.Length; i++)
			{
				UIStatusItemListData data = LegacyUIStatusWindow.AddStatus(status, _menuContext.message, ShowStatusList[i], 0);
				AddLine(data.title + " " + data.values[0]);
			}
			if (_menuContext.currentCharacter != null && _menuContext.currentCharacter.IsMy)
			{
				string profile = string.IsNullOrEmpty(_menuContext.saveData.profile) ? message.GetMessage(51) : _menuContext.saveData.profile;
				AddLine(message.GetMessage(3127) + " " + profile);
				AddButton("MoodButton", message.GetMessage(53));
			}
			AddButton("JobButton", message.GetMessage(10));
			AddButton("PassiveFilterButton", _menuContext.message.fieldMessage.GetMessage(604));
		}

		//! 押された釦はこのフレームだけ立つ.
		public void Update()
		{
			_pushedMood = false;
			_pushedJob = false;
			int pushed = GetPushedButtonIndex();
			if (pushed < 0)
			{
				return;
			}
			string name = GetButton(pushed).gameObject.name;
			if (name == "MoodButton")
			{
				_pushedMood = true;
			}
			else if (name == "JobButton")
			{
				_pushedJob = true;
			}
			else if (name == "PassiveFilterButton" && _passiveFilterCallBack != null)
			{
				SoundManager.PlaySE(1004);
				_passiveFilterCallBack();
			}
		}
	}
}
