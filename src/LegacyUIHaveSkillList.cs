/*
 * Builds a sliding panel that lists a character's held skill cards, or the combos they lead to, in
 * a scroll list with reused rows. It passes taps and window button presses to its owner's
 * callbacks. UpdateList with a list type must run first, because it stores the list type and
 * character that the rebuild, CanUse and IsDeckMax read. Each entry is a UISkillListData held by
 * the scroll area. Each row button keeps its entry's index in tag, which UpdateItem writes and
 * RefreshItems and OnPointerUp read back. _selected holds the one selected entry and is cleared on
 * every rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 所持技リスト: the held skill cards of the skill menu (SkillMenuMain), sliding in from the
	/// left, with a filter and a sort button. The list type decides the rows: the cards to put in
	/// or take out of the deck (EditDeck), the cards to level up (SkillLevelUp) or the combos the
	/// cards lead to (SkillComboList). Tapping a row selects it; tapping the selected row presses
	/// its button: Set / Remove in EditDeck (Set only while the deck has a free slot), LevelUp in
	/// SkillLevelUp.
	/// </summary>
	public class LegacyUIHaveSkillList : IUIAnimationLoop, LegacyUITableViewListener
	{
		public enum ListType
		{
			EditDeck,
			SkillLevelUp,
			SkillComboList,
		}

		public delegate void OnPointerUpButtonCallBack(LegacyUIHaveSkillListButton.ButtonType buttonType, UISkillListData skillData);
		public delegate void OnPointerUpSelectedCallBack(UISkillListData skillData);
		public delegate void OnPointerUpDeselectionCallBack(UISkillListData skillData, bool selected);
		public delegate void OnPointerUpFilterButtonCallBack();
		public delegate void OnPointerUpSortButtonCallBack();

		private enum ButtonIndex
		{
			Filter,
			Sort,
			Max,
		}

		/// <summary>
		/// The scroll area is 512 by 512 with rows 72 high; the nine rows made below come to 648
		/// pixels, more than the area's height.
		/// </summary>
		private const int ScrollAreaWidth = 512;
		private const int ScrollAreaHeight = 512;
		private const int ItemHeight = 72;
		private const int ScrollItemNum = 9;

		public OnPointerUpButtonCallBack pointerUpButtonCallBack;
		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack;
		public OnPointerUpDeselectionCallBack pointerUpDeselectionCallBack;
		public OnPointerUpFilterButtonCallBack pointerUpFilterButtonCallBack;
		public OnPointerUpSortButtonCallBack pointerUpSortButtonCallBack;

		private FieldMessageResource _message;
		private Inventory _inventory;
		private MasterDatas _masterDatas;
		private LegacyUICreator _uiCreator;
		private LegacyUIAnimationObjectNew _animObject;
		private LegacyUIMenuWindow _window;
		private LegacyUIListBase<UISkillListData, LegacyUIMenuButton> _scrollArea;

		private ListType _listType;
		private CharacterStatus _characterStatus;
		private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];
		private HaveSkillSortType _sortType;
		private UISkillListData _selected;

		public LegacyUIHaveSkillList(UICanvas uiCanvas, FieldMessageResource message, Inventory inventory, LegacyUICreator uiCreator, MasterDatas masterDatas)
		{
			_message = message;
			_inventory = inventory;
			_masterDatas = masterDatas;
			_uiCreator = uiCreator;

			_animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "HaveSkillList");
			_animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			_animObject.SetAnchor(RectTransformAnchor.MiddleLeft);
			_animObject.SetActive(false);
			_animObject.SetLoopObject(this);
			RectTransform parentTransform = _animObject.GetTransform();

			// The window gets two buttons, Filter and Sort, each 128 wide, at positions 52 and
			// 182; ButtonIndex.Max gives the count.
			_window = new LegacyUIMenuWindow(parentTransform, uiCreator);
			_window.CreateButtons((int)ButtonIndex.Max);
			_window.SetButton((int)ButtonIndex.Filter, LegacyUIMenuWindow.ButtonType.Normal, message.fieldMessage.GetMessage(604));
			_window.SetButtonSize((int)ButtonIndex.Filter, 128f);
			_window.SetButtonPosition((int)ButtonIndex.Filter, 52f);
			_window.SetButton((int)ButtonIndex.Sort, LegacyUIMenuWindow.ButtonType.Normal, message.fieldMessage.GetMessage(602));
			_window.SetButtonSize((int)ButtonIndex.Sort, 128f);
			_window.SetButtonPosition((int)ButtonIndex.Sort, 182f);

			_scrollArea = new LegacyUIListBase<UISkillListData, LegacyUIMenuButton>(parentTransform, "ScrollArea");
			_scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, ItemHeight, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			// The scroll area calls UpdateItem to fill a row from an entry; see UpdateItem for the
			// tag it writes.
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

		//! 窓のボタンは一度に一つだけ伝える.
		public void Update()
		{
			// The scroll area updates first. A pushed button plays its sound even when no callback
			// is attached.
			_scrollArea.Update();
			if (_window.GetButton((int)ButtonIndex.Filter).GetPushedFlag()) {
				SoundManager.PlaySE(1004);
				if (pointerUpFilterButtonCallBack != null) {
					pointerUpFilterButtonCallBack();
				}
			} else if (_window.GetButton((int)ButtonIndex.Sort).GetPushedFlag()) {
				SoundManager.PlaySE(1004);
				if (pointerUpSortButtonCallBack != null) {
					pointerUpSortButtonCallBack();
				}
			}
		}

		//! 次の UpdateList から効く.
		public void SetFilterList(SortFilterTypeData[] filterList)
		{
			_filterList = filterList;
		}

		public void SetSortType(HaveSkillSortType sortType)
		{
			_sortType = sortType;
		}

		public HaveSkillSortType GetSortType()
		{
			return _sortType;
		}

		public void UpdateList(ListType listType, CharacterStatus characterStatus, CharacterData characterData)
		{
			_listType = listType;
			_characterStatus = characterStatus;
			// The title message depends on the list type, and EditDeck takes the last branch.
			_window.SetTitle(_message.skillMenuMessage.GetMessage(listType == ListType.SkillLevelUp ? 4 : listType == ListType.SkillComboList ? 7 : 2));
			UpdateList();
		}

		/// <summary>
		/// Rebuilds the rows from the character's held skills: cards only, in the combo list the
		/// combo each card leads to (once however many cards lead to it), left out by the filter,
		/// then sorted. The selection is cleared.
		/// </summary>
		public void UpdateList()
		{
			// The old selection is dropped without telling the deselection callback, because its
			// entries are about to be replaced.
			_selected = null;
			_scrollArea.ClearData();
			StatusSkill statusSkill = _characterStatus.statusSkill;
			SkillDeck skillDeck = statusSkill.GetCurrentSkillDeck();
			var rows = new List<UISkillListData>();
			for (int i = 0; i < statusSkill.haveSkillNum; ++i) {
				UniqueSkillData uniqueData = statusSkill.haveSkills[i];
				SkillData data = uniqueData.GetSkillData(_masterDatas);
				if (data == null || data.type != SkillData.SkillDataType.CARD) {
					continue;
				}
				SkillData triggerData = null;
				if (_listType == ListType.SkillComboList) {
					// In the combo list a card with no derived combo (0) is skipped, and so is a
					// card whose combo is already a row, so each combo appears once. E.g. two
					// cards that both lead to combo 500 give one row, with the first card as its
					// trigger.
					if (data.matchComboDerive == 0 || rows.Exists(r => r.masterData.id == data.matchComboDerive)) {
						continue;
					}
					triggerData = data;
					// The row then shows the combo itself at level 1, with the combo id as both
					// unique id and skill id. A combo missing from the master data is skipped.
					uniqueData = new UniqueSkillData { uniqueId = data.matchComboDerive, skillId = data.matchComboDerive, level = 1 };
					data = uniqueData.GetSkillData(_masterDatas);
					if (data == null) {
						continue;
					}
				}
				bool canUse = CanUse(data);
				int learnJobId;
				int learnJobLevel;
				// When no job teaches the skill, the filter sees job 1 with rank 1; otherwise it
				// sees the teaching job's rank from the job master.
				int learnJobRank = 1;
				if (LegacyUIStatusWindow.GetLearnSkillJobIdAndLevel(data.id, _masterDatas.masterJobSkillData, out learnJobId, out learnJobLevel)) {
					learnJobRank = _masterDatas.masterJobData.GetById(learnJobId).rank;
				} else {
					learnJobId = 1;
				}
				// The filter runs after the combo swap, so in the combo list it judges the combo
				// and not the card.
				if (LegacyUISortFilterSkill.IsSkipSkillFilter(data, learnJobId, learnJobRank, canUse, _masterDatas.masterJobFamilyRelationData, _filterList)) {
					continue;
				}
				UISkillListData row = new UISkillListData(uniqueData, data);
				// A row counts as equipped when its unique id is in the current deck's slots; in
				// the combo list the combo id is looked up instead.
				row.isEquip = System.Array.IndexOf(skillDeck.skillIds, uniqueData.uniqueId) >= 0;
				row.isEquipMode = _listType == ListType.EditDeck;
				row.cantUse = !canUse;
				// cardIndex keeps the reading order from before the sort. allIndex is set after
				// the sort and is the entry's place in the scroll data.
				row.cardIndex = rows.Count;
				// Attack grows by one percent of the base for each level above 1; e.g. base 120 at
				// level 6 gives 120 + 600 / 100 = 126.
				row.attack = data.attackValue + ((data.attackValue * (uniqueData.level - 1)) / 100);
				// Cost is cast time plus effect time, cut down by the int cast and held within 0
				// to 99; e.g. 1.5 + 2.7 gives 4, and a sum of 150 gives 99.
				row.cost = Mathf.Clamp((int)(data.GetCastTime() + data.GetEffectTime()), 0, 99);
				if (triggerData != null) {
					row.comboTrigger = new[] { triggerData };
				}
				rows.Add(row);
			}
			// The rows are sorted by the comparison for _sortType, then each gets allIndex in
			// sorted order as it is added.
			rows.Sort(GetComparison());
			for (int i = 0; i < rows.Count; ++i) {
				rows[i].allIndex = i;
				_scrollArea.AddData(rows[i]);
			}
			_scrollArea.InitList();
			_scrollArea.ShowEmptyText(_message.skillMenuMessage.GetMessage(741), _uiCreator);
		}

		/// <summary>
		/// Whether the character can use the card now: its weapon limit against the main weapon
		/// (item 21001 when none is equipped) or else the sub weapon, then its job limit against the
		/// character's job.
		/// </summary>
		private bool CanUse(SkillData data)
		{
			// A card with a weapon limit passes if the main weapon fits it, or else the sub
			// weapon. With no main weapon equipped, item 21001 from the item master is tested
			// instead. With no sub weapon, a main weapon that does not fit gives false.
			if (data.weaponLimit != 0) {
				EquipData equipData = _characterStatus.equipData;
				UniqueItemData mainWeapon = equipData.GetItemUniqueData(EquipsIndex.MainWeapon, _inventory.bag);
				ItemData itemData = mainWeapon != null ? mainWeapon.GetItemData(_masterDatas) : _masterDatas.masterItemData.GetById(21001);
				if (!_masterDatas.masterWeaponFamilyRelationData.CheckUsableWeapon(data.weaponLimit, itemData.itemCategory)) {
					UniqueItemData subWeapon = equipData.GetItemUniqueData(EquipsIndex.SubWeapon, _inventory.bag);
					if (subWeapon == null || !_masterDatas.masterWeaponFamilyRelationData.CheckUsableWeapon(data.weaponLimit, subWeapon.GetItemData(_masterDatas).itemCategory)) {
						return false;
					}
				}
			}
			// After the weapon check passes, a job limit alone decides. A value of 0 in either
			// limit means no limit of that kind.
			if (data.jobLimit != 0) {
				return _masterDatas.masterJobFamilyRelationData.CheckUsableJob(data.jobLimit, _characterStatus.growth.jobId);
			}
			return true;
		}

		/// <summary>
		/// Any sort type without a case falls back to CompareByObtainedTimeAsc.
		/// </summary>
		private System.Comparison<UISkillListData> GetComparison()
		{
			switch (_sortType) {
			case HaveSkillSortType.IdAsc:				return UISkillListSort.CompareByIdAsc;
			case HaveSkillSortType.IdDesc:				return UISkillListSort.CompareByIdDesc;
			case HaveSkillSortType.ObtainedTimeDesc:	return UISkillListSort.CompareByObtainedTimeDesc;
			case HaveSkillSortType.RareRankAsc:			return UISkillListSort.CompareByRareRankAsc;
			case HaveSkillSortType.RareRankDesc:		return UISkillListSort.CompareByRareRankDesc;
			case HaveSkillSortType.LevelAsc:			return UISkillListSort.CompareByLevelAsc;
			case HaveSkillSortType.LevelDesc:			return UISkillListSort.CompareByLevelDesc;
			case HaveSkillSortType.AttackAsc:			return UISkillListSort.CompareByAttackAsc;
			case HaveSkillSortType.AttackDesc:			return UISkillListSort.CompareByAttackDesc;
			case HaveSkillSortType.CostAsc:				return UISkillListSort.CompareByCostAsc;
			case HaveSkillSortType.CostDesc:			return UISkillListSort.CompareByCostDesc;
			default:									return UISkillListSort.CompareByObtainedTimeAsc;
			}
		}

		//! 行の表示を今のデータで描き直す (成長の後など).
		public void UpdateListItem(UISkillListData skillData)
		{
			// skillData is not used; every visible row is redrawn from its own entry.
			RefreshItems();
		}

		//! 装備の印を切り替える.
		public void ChangeEquip(UISkillListData skillData)
		{
			// Only the flag flips; the deck itself is not changed here.
			skillData.isEquip = !skillData.isEquip;
			RefreshItems();
		}

		//! 選択する (伝えない).
		public void SelectItem(UISkillListData skillData)
		{
			// The previous entry's flag is cleared first, so at most one entry is marked selected;
			// every visible row is then redrawn.
			if (_selected != null) {
				_selected.selected = false;
			}
			_selected = skillData;
			skillData.selected = true;
			RefreshItems();
		}

		/// <summary>
		/// Selects the row of that skill (by unique id), as a tap would. An empty deck slot (no
		/// unique data) selects nothing.
		/// </summary>
		public void SelectSkill(UISkillListData skillData)
		{
			if (skillData.uniqueData == null) {
				return;
			}
			// Entries are matched by unique id, not by reference, so data built elsewhere still
			// finds its row; only the first match is selected.
			for (int i = 0; i < _scrollArea.GetDataCount(); ++i) {
				UISkillListData data = _scrollArea.GetData(i);
				if (data.uniqueData.uniqueId == skillData.uniqueData.uniqueId) {
					Select(data);
					return;
				}
			}
		}

		private void Select(UISkillListData data)
		{
			// The order is fixed: the new entry is marked and redrawn, then reported as selected,
			// then the previous one is reported as deselected with true. Choosing the entry that
			// is already selected reports no deselection.
			UISkillListData old = _selected;
			SelectItem(data);
			if (pointerUpSelectedCallBack != null) {
				pointerUpSelectedCallBack(data);
			}
			if (old != null && old != data && pointerUpDeselectionCallBack != null) {
				pointerUpDeselectionCallBack(old, true);
			}
		}

		private bool IsDeckMax()
		{
			// The deck is full only when every slot holds an id above 0; an empty slot array
			// counts as full.
			int[] skillIds = _characterStatus.statusSkill.GetCurrentSkillDeck().skillIds;
			for (int i = 0; i < skillIds.Length; ++i) {
				if (skillIds[i] <= 0) {
					return false;
				}
			}
			return true;
		}

		private void RefreshItems()
		{
			// Only active rows whose tag is a valid data index are redrawn in place; idle rows and
			// rows with an out-of-range tag are skipped.
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = _scrollArea.GetItem(i);
				if (item.IsActive() && item.tag >= 0 && item.tag < _scrollArea.GetDataCount()) {
					UpdateItem(i, item.tag);
				}
			}
		}

		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIMenuButton item = _scrollArea.GetItem(startIndex);
			UISkillListData data = _scrollArea.GetData(allIndex);
			// The row keeps its entry's index in tag; RefreshItems and OnPointerUp read it back to
			// find the entry.
			item.tag = allIndex;
			Message message = _message.skillMenuMessage;
			string text = data.masterData.name + " Lv" + data.uniqueData.level;
			if (data.isEquip) {
				text += " " + message.GetMessage(742);
			}
			if (data.cantUse) {
				text += " " + message.GetMessage(743);
			}
			item.SetText(text);
			item.SetButtonType(data.selected ? LegacyUIMenuButtonType.Selected : LegacyUIMenuButtonType.Normal);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = _scrollArea.GetItem(i);
				// Only the first active row that reports the press is handled, and the loop stops
				// after it.
				if (!item.IsActive() || !item.GetPushedFlag(e)) {
					continue;
				}
				UISkillListData data = _scrollArea.GetData(item.tag);
				// A tap on an unselected row goes through Select and its callbacks. A tap on the
				// selected row needs the button callback, and without it nothing happens.
				if (data != _selected) {
					Select(data);
				} else if (pointerUpButtonCallBack != null) {
					switch (_listType) {
					case ListType.EditDeck:
						// With the deck full, a second tap on an unequipped row sends nothing. The
						// combo list has no case and never sends a button.
						if (data.isEquip) {
							pointerUpButtonCallBack(LegacyUIHaveSkillListButton.ButtonType.Remove, data);
						} else if (!IsDeckMax()) {
							pointerUpButtonCallBack(LegacyUIHaveSkillListButton.ButtonType.Set, data);
						}
						break;
					case ListType.SkillLevelUp:
						pointerUpButtonCallBack(LegacyUIHaveSkillListButton.ButtonType.LevelUp, data);
						break;
					}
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
			// Controls come on as opening starts and go off as closing starts, so rows and buttons
			// take no taps while the panel slides out.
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
