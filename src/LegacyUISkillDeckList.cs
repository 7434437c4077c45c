/*
 * Shows one character's current skill deck as a vertical scrolling list in a window that slides in
 * from the right, with two paging buttons on the window. The constructor builds the animated root,
 * then the window and its buttons, then the scroll area whose row objects are filled through
 * UpdateItem. UpdateList rebuilds the row data from the character's held skills, and
 * SetCurrentDeck writes the title. Row taps arrive through the listener's OnPointerUp and go out
 * through pointerUpCallBack, while the two pushed-flag getters only report presses of the paging
 * buttons. StartOpenAnimation enables control and StartCloseAnimation disables it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// スキルデッキ: the current deck of the character in the skill menu (SkillMenuMain), one row a
	/// slot (a card or empty), with buttons to page to the deck before and after it. Tapping a
	/// card's row tells pointerUpCallBack.
	/// </summary>
	public class LegacyUISkillDeckList : IUIAnimationLoop, LegacyUITableViewListener
	{
		public delegate void OnPointerUpCallBack(UISkillListData skillData);

		private enum ButtonIndex
		{
			Left,
			Right,
			Max,
		}

		/// <summary>
		/// 360 / 56 is about 6.4 visible rows, fewer than the 8 row objects CreateRows makes for
		/// the list.
		/// </summary>
		private const int ScrollAreaWidth = 512;
		private const int ScrollAreaHeight = 360;
		private const int ItemHeight = 56;
		private const int ScrollItemNum = 8;

		/// <summary>
		/// Receives the data of the tapped row; while it is null, taps are ignored.
		/// </summary>
		public OnPointerUpCallBack pointerUpCallBack;

		private FieldMessageResource _message;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private LegacyUIListBase<UISkillListData, LegacyUIMenuButton> _scrollArea;

		public LegacyUISkillDeckList(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			_message = message;

			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "SkillDeckList");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromRight);
			_animObject.SetAnchor(RectTransformAnchor.TopRight);
			_animObject.SetActive(false);
			_animObject.SetLoopObject(this);
			RectTransform parentTransform = _animObject.GetTransform();

			_window = new LegacyUIMenuWindow(parentTransform, uiCreator);
			_window.CreateButtons((int)ButtonIndex.Max);
			_window.SetButton((int)ButtonIndex.Left, LegacyUIMenuWindow.ButtonType.Normal, message.skillMenuMessage.GetMessage(751));
			_window.SetButtonSize((int)ButtonIndex.Left, 128f);
			_window.SetButtonPosition((int)ButtonIndex.Left, -182f);
			_window.SetButton((int)ButtonIndex.Right, LegacyUIMenuWindow.ButtonType.Normal, message.skillMenuMessage.GetMessage(752));
			_window.SetButtonSize((int)ButtonIndex.Right, 128f);
			_window.SetButtonPosition((int)ButtonIndex.Right, 182f);

			_scrollArea = new LegacyUIListBase<UISkillListData, LegacyUIMenuButton>(parentTransform, "ScrollArea");
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, ItemHeight, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			// The scroll area calls this with a row-object index and a data index to put one
			// slot's data into a row.
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			UIRideListMenu.CreateRows(_scrollArea, uiCanvas, uiCreator, ScrollItemNum, ScrollAreaWidth, ItemHeight);

			// The panel is 552 x 480, which leaves a margin of 40 in width and 120 in height
			// around the 512 x 360 scroll area.
			SetSize(552, 480);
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
		}

		//! デッキを切り替えるボタンを出すか.
		public void SetChangeDeckActive(bool b)
		{
			_window.GetButton((int)ButtonIndex.Left).gameObject.SetActive(b);
			_window.GetButton((int)ButtonIndex.Right).gameObject.SetActive(b);
		}

		public bool GetLeftDeckChangePushedFlag()
		{
			return _window.GetButton((int)ButtonIndex.Left).GetPushedFlag();
		}

		public bool GetRightDeckChangePushedFlag()
		{
			return _window.GetButton((int)ButtonIndex.Right).GetPushedFlag();
		}

		/// <summary>
		/// One row a slot of the current deck: the held skill of that unique id, or an empty row
		/// (no unique data) for a free slot or a skill not held.
		/// </summary>
		public void UpdateList(CharacterStatus characterStatus, CharacterData characterData, MasterDatas masterDatas)
		{
			StatusSkill statusSkill = characterStatus.statusSkill;
			// One row per deck entry, empty entries included, so each row's data index equals its
			// slot index i.
			int[] skillIds = statusSkill.GetCurrentSkillDeck().skillIds;
			_scrollArea.ClearData();
			for (int i = 0; i < skillIds.Length; ++i) {
				UniqueSkillData uniqueData = null;
				// The skillIds[i] > 0 test skips the search for ids of zero or less, so uniqueData
				// stays null; an id that matches no held skill also ends up null.
				for (int j = 0; j < statusSkill.haveSkillNum && skillIds[i] > 0; ++j) {
					if (statusSkill.haveSkills[j].uniqueId == skillIds[i]) {
						uniqueData = statusSkill.haveSkills[j];
						break;
					}
				}
				// For example, skillIds {12, 0}: slot 0 gets the held skill whose uniqueId is 12
				// with isEquip true, and slot 1 gets null data with isEquip false.
				UISkillListData data = new UISkillListData(i, uniqueData, uniqueData != null ? uniqueData.GetSkillData(masterDatas) : null);
				data.isEquip = uniqueData != null;
				_scrollArea.AddData(data);
			}
			_scrollArea.InitList();
		}

		//! 題に今のデッキの番号と名前.
		public void SetCurrentDeck(CharacterStatus characterStatus)
		{
			StatusSkill statusSkill = characterStatus.statusSkill;
			SkillDeck deck = statusSkill.GetCurrentSkillDeck();
			// The deck index is zero-based, so index 0 is shown as 1; a null deckName is passed as
			// an empty string.
			_window.SetTitle(TextUtil.Replace(_message.skillMenuMessage.GetMessage(753), (statusSkill.currentSkillDeckIndex + 1).ToString(), deck.deckName ?? string.Empty));
		}

		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIMenuButton item = _scrollArea.GetItem(startIndex);
			UISkillListData data = _scrollArea.GetData(allIndex);
			// The data index stored on the row object lets OnPointerUp find the right data even
			// when a row object shows another slot.
			item.tag = allIndex;
			// A filled slot shows its name and level, e.g. a level 3 skill as the name followed by
			// " Lv3"; an empty slot shows message 754 with the Invalid button type.
			item.SetText(data.uniqueData != null ? data.masterData.name + " Lv" + data.uniqueData.level : _message.skillMenuMessage.GetMessage(754));
			item.SetButtonType(data.uniqueData != null ? LegacyUIMenuButtonType.Normal : LegacyUIMenuButtonType.Invalid);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			// Only the first active row whose pushed test matches the event is reported, then the
			// search stops.
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = _scrollArea.GetItem(i);
				if (item.IsActive() && item.GetPushedFlag(e)) {
					if (pointerUpCallBack != null) {
						pointerUpCallBack(_scrollArea.GetData(item.tag));
					}
					break;
				}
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
			// Control is on from the start of opening and off from the start of closing, so rows
			// and buttons stop reacting during the close slide.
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
