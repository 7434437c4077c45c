/*
 * A popup of toggle buttons laid out in a three-column grid, with one decision button and optional
 * ALL ON and ALL OFF buttons. InitSortFilter and the AddSortFilter overloads fill the entry list,
 * UpdateItemList creates and places the buttons, and Update, run every frame, applies presses and
 * reports a decision or cancel through GetPushedButtonType. Two parallel flag lists hold the
 * selection: selected is what is being edited, and committed is what was last confirmed or set
 * from outside. The static IsSkipItemFilter stands apart and tests one item against one shop
 * filter type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 並べ替え(Sort: 一つだけ選ぶ)か絞り込み(Filter: いくつでも選ぶ)の項目を並べた窓.
	/// 決定で選んだものが確定し, 閉じるボタンでは確定していた選択に戻る.
	/// </summary>
	public class LegacyUISortFilterPopup
	{
		private const float ItemWidth = 200f;
		private const float ItemHeight = 56f;
		/// <summary>
		/// Each cell is 200 x 56, and each button is 8 smaller (192 x 48), which leaves a gap
		/// between neighbours.
		/// </summary>
		private const int Columns = 3;

		private SortFilterTypeCategory category;
		private LegacyUICreator uiCreator;
		private LegacyUIAnimationObject root;
		private LegacyUIPopupWindow window;
		private List<SortFilterTypeData> entries = new List<SortFilterTypeData>();
		//! 項目ごとに, この前で行を改めるか.
		private List<bool> newLines = new List<bool>();
		private List<LegacyUIRawImageButton> itemButtons = new List<LegacyUIRawImageButton>();
		private LegacyUIRawImageButton allSelectButton;
		private LegacyUIRawImageButton allDeselectButton;
		private bool hasAllSelect;
		/// <summary>
		/// Both lists hold one flag per entry, in entry order.
		/// </summary>
		private List<bool> selected = new List<bool>();
		private List<bool> committed = new List<bool>();
		/// <summary>
		/// Reset to None at the start of every Update, so a Decision or Cancel can only be seen in
		/// the frame it happened.
		/// </summary>
		private LegacyUIPopupWindow.PushedButtonType pushedButtonType = LegacyUIPopupWindow.PushedButtonType.None;
		private bool enabled = true;

		public LegacyUISortFilterPopup(SortFilterTypeCategory _category, UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator creator)
		{
			category = _category;
			uiCreator = creator != null ? creator : new LegacyUICreator();
			root = new LegacyUIAnimationObject(uiCanvas.canvasTransform, _category == SortFilterTypeCategory.Sort ? "SortPopup" : "FilterPopup");
			root.SetAnimationType(LegacyUIAnimationObject.AnimationType.Zoom);
			window = new LegacyUIPopupWindow(root.GetTransform(), uiCreator);
			// This single extension button, index 0, is the decision button that Update checks.
			window.CreateButtons(1);
			window.SetButton(0, message.commonMessage.GetMessage(101), UIGlobal.BUTTON_YES_COLOR);
			window.SetButtonPosition(0, 0f, 56f);
			root.SetActive(false);
		}

		public void Destroy()
		{
			root.Destroy();
		}

		//! 項目を全て消して題名を付ける.
		public void InitSortFilter(string title)
		{
			window.SetTitle(title);
			entries.Clear();
			newLines.Clear();
			selected.Clear();
			committed.Clear();
			hasAllSelect = false;
			// Item buttons are destroyed here and are only rebuilt by UpdateItemList, so new
			// entries have no buttons until then; the ALL ON and ALL OFF buttons are kept.
			for (int i = 0; i < itemButtons.Count; i++) {
				itemButtons[i].Destroy();
			}
			itemButtons.Clear();
		}

		public void AddSortFilter(int type, string text)
		{
			AddSortFilter(type, 0, text, false);
		}

		public void AddSortFilter(int type, string text, bool newLine)
		{
			AddSortFilter(type, 0, text, newLine);
		}

		public void AddSortFilter(int type, int group, string text)
		{
			AddSortFilter(type, group, text, false);
		}

		//! 項目を足す. 並べ替えでは最初の項目が選ばれた状態になる.
		public void AddSortFilter(int type, int group, string text, bool newLine)
		{
			entries.Add(new SortFilterTypeData(type, group, text));
			newLines.Add(newLine);
			bool select = category == SortFilterTypeCategory.Sort && entries.Count == 1;
			selected.Add(select);
			committed.Add(select);
		}

		//! 全て選ぶ・全て外すのボタンを付ける(絞り込み用).
		public void AddAllSelectAndAllDeselect()
		{
			// This only sets the flag; the two buttons are created on the next UpdateItemList.
			hasAllSelect = true;
		}

		//! 項目のボタンを作り直して並べ, 選択を色に出す.
		public void UpdateItemList()
		{
			while (itemButtons.Count < entries.Count) {
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				button.gameObject.name = "Item" + itemButtons.Count;
				button.SetParent(window.GetRectTransform());
				button.SetAnchor(RectTransformAnchor.TopLeft);
				button.SetSizeAndColliderSize(ItemWidth - 8f, ItemHeight - 8f);
				itemButtons.Add(button);
			}
			while (itemButtons.Count > entries.Count) {
				itemButtons[itemButtons.Count - 1].Destroy();
				itemButtons.RemoveAt(itemButtons.Count - 1);
			}
			if (hasAllSelect && allSelectButton == null) {
				allSelectButton = createExtraButton("AllSelect", "ALL ON");
				allDeselectButton = createExtraButton("AllDeselect", "ALL OFF");
			}
			int row = 0;
			int column = 0;
			for (int i = 0; i < entries.Count; i++) {
				// A new row starts once three cells are full, or before an entry marked newLine
				// unless that entry already opens a row; in the ride filter, Rank1-3 fill row 0,
				// Rank4 wraps to row 1 with Rank5, and Holding starts row 2 with NotHolding.
				if ((newLines[i] && column > 0) || column >= Columns) {
					row++;
					column = 0;
				}
				LegacyUIRawImageButton button = itemButtons[i];
				button.SetText(entries[i].text);
				// Cell centres are x = 32 + 200 * (column + 0.5) and y = -96 - 56 * (row + 0.5)
				// from the top left, so column 1 of row 0 sits at (332, -124).
				button.SetPosition(32f + ItemWidth * (column + 0.5f), -96f - ItemHeight * (row + 0.5f));
				column++;
			}
			int rows = entries.Count > 0 ? row + 1 : 0;
			// The height is 96 above the grid, 56 per row, one extra row for ALL ON and ALL OFF,
			// and 112 below; the three-row ride filter gives 96 + 168 + 56 + 112 = 432 high by 664
			// wide.
			float height = 96f + ItemHeight * rows + (hasAllSelect ? ItemHeight : 0f) + 112f;
			window.SetSize(ItemWidth * Columns + 64f, height);
			if (hasAllSelect) {
				// ALL ON and ALL OFF take the first two cells of the row after the last entry row.
				allSelectButton.SetPosition(32f + ItemWidth * 0.5f, -96f - ItemHeight * (rows + 0.5f));
				allDeselectButton.SetPosition(32f + ItemWidth * 1.5f, -96f - ItemHeight * (rows + 0.5f));
			}
			updateColors();
		}

		private LegacyUIRawImageButton createExtraButton(string name, string text)
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
			button.gameObject.name = name;
			button.SetParent(window.GetRectTransform());
			button.SetAnchor(RectTransformAnchor.TopLeft);
			button.SetSizeAndColliderSize(ItemWidth - 8f, ItemHeight - 8f);
			button.SetText(text);
			return button;
		}

		private void updateColors()
		{
			// The loop is bounded by both counts because the buttons can trail the entries until
			// the next UpdateItemList.
			for (int i = 0; i < itemButtons.Count && i < selected.Count; i++) {
				itemButtons[i].SetBaseColor(selected[i] ? UIGlobal.SELECT_COLOR : UIGlobal.IMAGE_COLOR_BLACK_2);
			}
		}

		//! 毎フレーム. 押されたボタンで選択を変え, 決定・閉じるを調べる.
		public void Update()
		{
			pushedButtonType = LegacyUIPopupWindow.PushedButtonType.None;
			// Presses are ignored while the popup is hidden, disabled, or playing its open or
			// close animation.
			if (IsActive() == false || enabled == false || root.IsAnimation()) {
				return;
			}
			for (int i = 0; i < itemButtons.Count; i++) {
				if (itemButtons[i].GetPushedFlag()) {
					// In sort mode the buttons act like radio buttons, and if two are pressed in
					// the same frame the higher index wins; filter entries toggle.
					if (category == SortFilterTypeCategory.Sort) {
						selectOnly(i);
					} else {
						selected[i] = !selected[i];
					}
				}
			}
			// These are checked after the item presses, so they override an item toggle in the
			// same frame, and ALL ON takes priority when both fire.
			if (hasAllSelect && allSelectButton != null) {
				if (allSelectButton.GetPushedFlag()) {
					setAll(true);
				} else if (allDeselectButton.GetPushedFlag()) {
					setAll(false);
				}
			}
			updateColors();
			if (window.GetPushedExtensionButtonType() == 0) {
				// A copy, so later edits to selected leave the confirmed set as it was.
				committed = new List<bool>(selected);
				pushedButtonType = LegacyUIPopupWindow.PushedButtonType.Decision;
			} else if (window.GetPushedFlagCloseButton()) {
				// Closing discards unconfirmed edits by copying committed back.
				RestoreSelectedIndex();
				pushedButtonType = LegacyUIPopupWindow.PushedButtonType.Cancel;
			}
		}

		public LegacyUIPopupWindow.PushedButtonType GetPushedButtonType()
		{
			return pushedButtonType;
		}

		public void StartOpenAnimation()
		{
			root.StartOpenAnimation();
		}

		public void StartCloseAnimation()
		{
			root.StartCloseAnimation();
		}

		public bool IsActive()
		{
			return root.IsActive();
		}

		public void SetActive(bool active)
		{
			root.SetActive(active);
		}

		public void SetEnabled(bool enable)
		{
			enabled = enable;
			window.SetEnableControl(enable);
			for (int i = 0; i < itemButtons.Count; i++) {
				itemButtons[i].SetEnableControl(enable);
			}
		}

		//! 確定していた選択に戻す.
		public void RestoreSelectedIndex()
		{
			selected = new List<bool>(committed);
			updateColors();
		}

		//! 選ばれている項目の番号(type). 無ければ-1.
		public int GetSelectedType()
		{
			SortFilterTypeData data = GetSelectData();
			// For example, a newly built sort list returns the type of its first entry, while
			// after DeselectAll nothing is selected and -1 is returned.
			return data != null ? data.type : -1;
		}

		//! 選ばれている最初の項目.
		public SortFilterTypeData GetSelectData()
		{
			for (int i = 0; i < selected.Count; i++) {
				if (selected[i]) {
					return entries[i];
				}
			}
			return null;
		}

		public SortFilterTypeData[] GetSelectDataArray()
		{
			List<SortFilterTypeData> list = new List<SortFilterTypeData>();
			for (int i = 0; i < selected.Count; i++) {
				if (selected[i]) {
					list.Add(entries[i]);
				}
			}
			return list.ToArray();
		}

		//! 渡された項目(typeが同じもの)を選んだ状態にして確定する.
		public void SetSelectList(SortFilterTypeData[] list)
		{
			for (int i = 0; i < entries.Count; i++) {
				selected[i] = false;
				for (int j = 0; j < list.Length; j++) {
					// Entries are matched by type alone and group is ignored; types in the list
					// that no entry has are skipped, and the result is committed so a later cancel
					// returns to it.
					if (list[j].type == entries[i].type) {
						selected[i] = true;
						break;
					}
				}
			}
			commit();
		}

		public void DeselectAll()
		{
			setAll(false);
			commit();
		}

		public void SetSelectedIndex(int index)
		{
			// Out-of-range indexes do nothing, including the -1 that SetSelectedIndexByTag passes
			// when no entry has the tag.
			if (index < 0 || index >= entries.Count) {
				return;
			}
			if (category == SortFilterTypeCategory.Sort) {
				selectOnly(index);
			} else {
				// In filter mode this adds to the selection without clearing the other entries.
				selected[index] = true;
			}
			commit();
		}

		public void SetSelectedIndexByTag(int tag)
		{
			SetSelectedIndex(entries.FindIndex(e => e.type == tag));
		}

		private void selectOnly(int index)
		{
			for (int i = 0; i < selected.Count; i++) {
				selected[i] = i == index;
			}
		}

		private void setAll(bool value)
		{
			for (int i = 0; i < selected.Count; i++) {
				selected[i] = value;
			}
		}

		private void commit()
		{
			committed = new List<bool>(selected);
			updateColors();
		}

		// shop: the item filters of the blacksmith's lists.

		/// <summary>
		/// 絞り込みの対象外か (trueで対象外): a rarity filter keeps its rank, a kind filter its
		/// category or group, an elemental filter its element; All keeps everything.
		/// </summary>
		public static bool IsSkipItemFilter(ItemFilterType filterType, ItemData itemData)
		{
			// Each range check maps a contiguous run of filter types onto a run of another enum by
			// offset, so both enums must list those kinds in the same order.
			if (filterType >= ItemFilterType.RareRankNormal && filterType <= ItemFilterType.RareRankLegend)
			{
				return itemData.rareRank != (int)filterType;
			}
			if (filterType >= ItemFilterType.NoneElemental && filterType <= ItemFilterType.WindElemental)
			{
				ElementalType[] elements = { ElementalType.None, ElementalType.Fire, ElementalType.Water, ElementalType.Earth, ElementalType.Wind };
				// The offset from NoneElemental indexes this array in the order None, Fire, Water,
				// Earth, Wind.
				return itemData.elementalType != elements[filterType - ItemFilterType.NoneElemental];
			}
			if (filterType >= ItemFilterType.Sword && filterType <= ItemFilterType.Blade)
			{
				// 素手 takes the gloves (Hands) too.
				if (filterType == ItemFilterType.BareHands && itemData.itemCategory == ItemCategory.Hands)
				{
					return false;
				}
				// For example, the filter type two places after Sword keeps only the category two
				// places after ItemCategory.Sword.
				return itemData.itemCategory != ItemCategory.Sword + (filterType - ItemFilterType.Sword);
			}
			if (filterType >= ItemFilterType.Top && filterType <= ItemFilterType.Suits)
			{
				return itemData.itemCategory != ItemCategory.Top + (filterType - ItemFilterType.Top);
			}
			if (filterType >= ItemFilterType.AlchemyBone && filterType <= ItemFilterType.AlchemyOther)
			{
				return itemData.itemCategory != ItemCategory.Alchemy01Bone + (filterType - ItemFilterType.AlchemyBone);
			}
			switch (filterType)
			{
			case ItemFilterType.All:
				return false;
			case ItemFilterType.UseItem:
				return itemData.itemCategory != ItemCategory.Cosume;
			case ItemFilterType.Weapon:
				return !itemData.IsWeapon();
			case ItemFilterType.Armor:
				return !itemData.IsArmor();
			case ItemFilterType.Alchemy:
				return !itemData.IsAlchemyMaterial();
			case ItemFilterType.Shield:
				return itemData.itemCategory != ItemCategory.Shield;
			case ItemFilterType.HeadAccessory:
				return itemData.itemCategory != ItemCategory.HeadAccessory;
			case ItemFilterType.Accessory:
				return itemData.itemCategory != ItemCategory.Accessory;
			case ItemFilterType.BuildupMaterial:
				return itemData.itemCategory != ItemCategory.Buildup;
			case ItemFilterType.Housing:
				return !itemData.IsHousing();
			case ItemFilterType.BuildingMaterial:
				return itemData.itemCategory != ItemCategory.BuildingMaterial;
			case ItemFilterType.Furniture:
				return itemData.itemCategory != ItemCategory.Furniture;
			case ItemFilterType.EquipSlotCore:
				return itemData.itemCategory != ItemCategory.EquipSlotCore;
			case ItemFilterType.EquipSlotExpandTool:
				return itemData.itemCategory != ItemCategory.EquipSlotExpandTool;
			case ItemFilterType.RideItem:
				return itemData.itemCategory != ItemCategory.RideItem;
			default:
				// Any filter type not handled above leaves every item out.
				return true;
			}
		}
	}
}
