/*
 * Lists a character's jobs in a vertical, reusing scroll list inside a window that slides in from
 * the left and has a filter button. UpdateJobSkillList turns CharacterJob entries into list data,
 * skipping jobs missing from master data or rejected by the filter, rebuilds the list and selects
 * the first entry. Update scrolls the list and polls the filter button each frame. Taps reach
 * OnPointerUp as the scroll area's listener and, when selection is on, move the selection.
 * Selection is kept both in _selected and in each entry's selected flag. UpdateItem paints a row
 * from those fields and marks the player's current job from the save data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 役職リスト: the job list window of the skill menu's job tab (SkillMenuMain), sliding in from
	/// the left, with a filter button. Each row shows a job the character has (CharacterJob), its
	/// level and whether the player is in it now. UpdateJobSkillList rebuilds the rows and selects
	/// the first one; tapping another row selects it.
	/// </summary>
	public class LegacyUIJobList : IUIAnimationLoop, LegacyUITableViewListener
	{
		//! What the rows are listed for (LegacyUIJobButton.SetJobData).
		public enum ListType
		{
			JobSkillList,
		}

		/// <summary>
		/// selectFirst is true when UpdateJobSkillList made the selection and false when a tap made
		/// it.
		/// </summary>
		public delegate void OnPointerUpSelectedCallBack(UIJobListData jobData, bool selectFirst);
		/// <summary>
		/// Select passes the previously selected entry here with true, after the selection callback
		/// has run.
		/// </summary>
		public delegate void OnPointerUpDeselectionCallBack(UIJobListData jobData, bool selected);
		public delegate void OnPointerUpFilterButtonCallBack();

		/// <summary>
		/// Filter is the only window button; Max is the count passed to CreateButtons.
		/// </summary>
		private enum ButtonIndex
		{
			Filter,
			Max,
		}

		private const int ScrollAreaWidth = 512;
		private const int ScrollAreaHeight = 512;
		private const int ItemHeight = 80;
		/// <summary>
		/// A 512-high area at 80 per row shows about 6.4 rows. Eight row objects are made and
		/// reused as the list scrolls.
		/// </summary>
		private const int ScrollItemNum = 8;

		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack;
		public OnPointerUpDeselectionCallBack pointerUpDeselectionCallBack;
		public OnPointerUpFilterButtonCallBack pointerUpFilterButtonCallBack;

		private FieldMessageResource _message;
		private MasterDatas _masterDatas;
		private SaveData _saveData;
		private LegacyUICreator _uiCreator;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private LegacyUIListBase<UIJobListData, LegacyUIMenuButton> _scrollArea;
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		private UIJobListData _selected;
		private bool _selectable;

		public LegacyUIJobList(UICanvas uiCanvas, FieldMessageResource message, MasterDatas masterDatas, SaveData saveData, LegacyUICreator uiCreator)
		{
			_message = message;
			_masterDatas = masterDatas;
			_saveData = saveData;
			_uiCreator = uiCreator;

			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "JobList");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.MiddleLeft);
			_animObject.SetActive(false);
			// Registers this list as the animation's loop object; UpdateLoopAnimation passes the
			// time on to the scroll area.
			_animObject.SetLoopObject(this);
			RectTransform parentTransform = _animObject.GetTransform();

			_window = new LegacyUIMenuWindow(parentTransform, uiCreator);
			_window.SetTitle(message.skillMenuMessage.GetMessage(8));
			_window.CreateButtons((int)ButtonIndex.Max);
			_window.SetButton((int)ButtonIndex.Filter, LegacyUIMenuWindow.ButtonType.Normal, message.fieldMessage.GetMessage(604));
			_window.SetButtonSize((int)ButtonIndex.Filter, 128f);
			_window.SetButtonPosition((int)ButtonIndex.Filter, 182f);

			_scrollArea = new LegacyUIListBase<UIJobListData, LegacyUIMenuButton>(parentTransform, "ScrollArea");
			// Passing this as the listener sends taps to OnPointerUp; row contents come through
			// UpdateItem, set as updateItemCallBack next.
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, ItemHeight, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			UIRideListMenu.CreateRows(_scrollArea, uiCanvas, uiCreator, ScrollItemNum, ScrollAreaWidth, ItemHeight);
		}

		public void Destroy()
		{
			if (_scrollArea != null) {
				_scrollArea.Destroy();
				_scrollArea = null;
			}
			if (_animObject != null) {
				_animObject.Destroy();
				_animObject = null;
			}
		}

		public void Update()
		{
			_scrollArea.Update();
			if (_window.GetButton((int)ButtonIndex.Filter).GetPushedFlag()) {
				SoundManager.PlaySE(1004);
				if (pointerUpFilterButtonCallBack != null) {
					pointerUpFilterButtonCallBack();
				}
			}
		}

		//! 行を押して選べるか.
		public void SetSelectable(bool b)
		{
			_selectable = b;
		}

		public void SetFilterButtonActive(bool b)
		{
			_window.GetButton((int)ButtonIndex.Filter).gameObject.SetActive(b);
		}

		//! 次の UpdateJobSkillList から効く.
		public void SetFilterList(SortFilterTypeData[] filterList)
		{
			_filterList = filterList;
		}

		/// <summary>
		/// Rebuilds the rows from the character's jobs, leaving out the jobs the master data does
		/// not hold and those the filter skips, then selects the first row (selectFirst = true).
		/// </summary>
		public void UpdateJobSkillList(CharacterJob jobData)
		{
			_scrollArea.ClearData();
			_selected = null;
			// index counts only the jobs kept, so allIndex stays equal to the entry's position in
			// the scroll data. For jobs [A, unknown, B], A gets 0 and B gets 1.
			int index = 0;
			for (int i = 0; i < jobData.jobList.Length; i++) {
				CharacterJobStatus job = jobData.jobList[i];
				JobData masterData = _masterDatas.masterJobData.GetById(job.jobId);
				if (masterData == null) {
					continue;
				}
				if (LegacyUISortFilterJob.IsSkipFilter(masterData, _masterDatas.masterJobFamilyRelationData, _filterList)) {
					continue;
				}
				UIJobListData data = new UIJobListData(job.jobLv, masterData);
				data.allIndex = index++;
				data.enabled = true;
				_scrollArea.AddData(data);
			}
			_scrollArea.InitList();
			// With no jobs kept, the empty message shows, nothing is selected and no callback
			// fires.
			_scrollArea.ShowEmptyText(_message.skillMenuMessage.GetMessage(731), _uiCreator);
			if (_scrollArea.GetDataCount() > 0) {
				Select(_scrollArea.GetData(0), true);
			}
		}

		private void Select(UIJobListData data, bool selectFirst)
		{
			// The old flag is cleared and the new one set before the rows are repainted, so the
			// Selected look moves in one pass. The selection callback runs before the deselection
			// callback.
			UIJobListData old = _selected;
			if (old != null) {
				old.selected = false;
			}
			_selected = data;
			data.selected = true;
			RefreshItems();
			if (pointerUpSelectedCallBack != null) {
				pointerUpSelectedCallBack(data, selectFirst);
			}
			if (old != null && pointerUpDeselectionCallBack != null) {
				pointerUpDeselectionCallBack(old, true);
			}
		}

		private void RefreshItems()
		{
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = _scrollArea.GetItem(i);
				// Only active rows whose tag points inside the current data are repainted; a row
				// tagged past the data, for example after the list shrank, is skipped.
				if (item.IsActive() && item.tag >= 0 && item.tag < _scrollArea.GetDataCount()) {
					UpdateItem(i, item.tag);
				}
			}
		}

		//! 今就いている役職には印を付ける.
		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIMenuButton item = _scrollArea.GetItem(startIndex);
			UIJobListData data = _scrollArea.GetData(allIndex);
			// The tag records which entry this row shows, so OnPointerUp and RefreshItems can map
			// a row back to its data.
			item.tag = allIndex;
			string text = data.masterData.jobName + " Lv" + data.level;
			// The player's current job is read from the save data for every row painted.
			if (_saveData.GetCharacterStatus(_saveData.GetPlayer().id).growth.jobId == data.masterData.id) {
				text += " " + _message.skillMenuMessage.GetMessage(732);
			}
			item.SetText(text);
			item.SetButtonType(data.selected ? LegacyUIMenuButtonType.Selected : LegacyUIMenuButtonType.Normal);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			// With selection off, taps are ignored entirely.
			if (!_selectable) {
				return;
			}
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = _scrollArea.GetItem(i);
				// viewIndex is not used; the tapped row is found by scanning for the one whose
				// pushed flag matches this event.
				if (!item.IsActive() || !item.GetPushedFlag(e)) {
					continue;
				}
				UIJobListData data = _scrollArea.GetData(item.tag);
				// Tapping the row already selected does nothing, and the scan stops at the first
				// pushed row.
				if (data != _selected) {
					Select(data, false);
				}
				break;
			}
		}

		public void SetSize(float width, float height)
		{
			_animObject.SetSize(width, height);
			_window.SetSize(width, height);
		}

		public Vector2 GetSize()
		{
			return _animObject.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			_animObject.SetPosition(x, y);
		}

		public bool IsActive()
		{
			return _animObject.IsActive();
		}

		public bool IsAnimation()
		{
			return _animObject.IsAnimation();
		}

		public void SetEnableControl(bool b)
		{
			_scrollArea.SetEnableControl(b);
			_window.SetEnableControl(b);
		}

		public void StartOpenAnimation()
		{
			_animObject.StartOpenAnimation();
			// Control is turned on when opening and off when closing, so taps are not taken while
			// the list is hidden.
			SetEnableControl(true);
		}

		public void StartCloseAnimation()
		{
			_animObject.StartCloseAnimation();
			SetEnableControl(false);
		}

		public void UpdateLoopAnimation(float t)
		{
			_scrollArea.UpdateLoopAnimation(t);
		}
	}
}
