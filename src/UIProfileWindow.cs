using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// プロフィール: the shown character's name, job and level with the buttons to edit the profile
	/// (MoodButton) and open the job list (JobButton), over the status detail window
	/// (LegacyUIStatusDetailWindow: its status, passive skill and job tabs). The detail window's
	/// filter button is the passive filter (SetOnPointerUpPassiveFilterButtonCallBack), and the
	/// filter chosen there comes back through SetFilterList.
	/// </summary>
	public class UIProfileWindow : StatusMenuPanel
	{
		public delegate void OnPointerUpCallBack();

		private StatusMenuContext _menuContext;
		private LegacyUIStatusDetailWindow _detailWindow;
		private bool _detailOpened;
		private bool _pushedMood;
		private bool _pushedJob;

		public UIProfileWindow(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "ProfileWindow", menuContext.message.statusMenuMessage.GetMessage(1), 512f, 540f, uiCreator)
		{
			_menuContext = menuContext;
			_detailWindow = new LegacyUIStatusDetailWindow(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.UIFIELDMENU), menuContext, uiCreator);
			_detailWindow.SetActive(false);
		}

		public override void Destroy()
		{
			_detailWindow.Destroy();
			base.Destroy();
		}

		public void SetOnPointerUpPassiveFilterButtonCallBack(OnPointerUpCallBack callBack)
		{
			_detailWindow.pointerUpFilterButtonCallBack = () => callBack();
		}

		public void SetFilterList(SortFilterTypeData[] filterList) { _detailWindow.SetFilterList(filterList); }
		public SortFilterTypeData[] GetFilterList() { return _detailWindow.GetFilterList(); }

		public bool GetPushedEditMoodButton() { return _pushedMood; }
		public bool GetPushedJobButon() { return _pushedJob; }

		public new void StartOpenAnimation()
		{
			SetProfile();
			base.StartOpenAnimation();
			_detailWindow.StartOpenAnimation();
			if (!_detailOpened)
			{
				// The first open shows the status tab (ChangeTab also builds it).
				_detailOpened = true;
				_detailWindow.ChangeTab(LegacyUIStatusDetailWindow.TabType.Status);
			}
		}

		public new void StartCloseAnimation()
		{
			base.StartCloseAnimation();
			// The panel closes at once (StatusMenuPanel), and the detail window with it.
			_detailWindow.StartCloseAnimation();
			_detailWindow.SetActive(false);
		}

		public override void SetEnableControl(bool enable)
		{
			base.SetEnableControl(enable);
			_detailWindow.SetEnableControl(enable);
		}

		public new void SetPosition(float x, float y)
		{
			base.SetPosition(x, y);
			_detailWindow.SetPosition(x, y - 120f);
		}

		/// <summary>
		/// 表示の作り直し from the context's current character; the detail window's open tab too.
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
			if (_menuContext.currentCharacter != null && _menuContext.currentCharacter.IsMy)
			{
				AddButton("MoodButton", message.GetMessage(53));
			}
			AddButton("JobButton", message.GetMessage(10));
			_detailWindow.SetCurrentCharacterStatus(status);
			if (_detailOpened)
			{
				_detailWindow.UpdateCurrentList();
			}
		}

		//! 押された釦はこのフレームだけ立つ.
		public void Update()
		{
			_detailWindow.UpdateAnimation();
			_detailWindow.Update();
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
		}
	}
}
