/*
 * Shows the blacksmith's list of bag items that can be picked as cost items, as a slide-in panel
 * whose rows are a small pool of buttons reused by a table view. UpdateItemList sorts the bag,
 * filters it by list type, equip state and filter list, and fills _dataList with one entry per
 * unstackable item and one per stack unit. CreateList then sizes the table view and binds data
 * rows to pool buttons through UpdateItem. Row taps toggle selection and report it through
 * selectedCallBack. Update polls the filter and sort buttons, and UpdateAnimation slides the panel
 * to and from the position recorded by SetPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIBlackSmithCostItemList : LegacyUIObjectBase, LegacyUITableViewListener
	{
		/// <summary>
		/// Chooses which bag items UpdateItemList keeps and which title it shows; All applies no
		/// per-type rule.
		/// </summary>
		public enum ListType
		{
			All,
			BuildEquip,
			LimitEquip,
			BuildMaterial,
			LimitMaterial
		}

		private enum AnimationType
		{
			None,
			Open,
			Close
		}

		/// <summary>
		/// selected is true when the row has just become selected and false when it has just been
		/// deselected.
		/// </summary>
		public delegate void SelectedCallBack(UniqueItemData itemData, bool selected);

		public delegate void OnPointerUpSortButtonCallBack();

		public const int Width = 560;

		public const int Height = 636;

		public const int ScrollAreaWidth = 508;

		public const int ScrollAreaHeight = 512;

		/// <summary>
		/// These are indices into the window buttons made by CreateButtons; the methods below use
		/// the literals 0, 1 and 2 with the same meaning.
		/// </summary>
		private const int ButtonIndexFilter = 0;

		private const int ButtonIndexSort = 1;

		private const int ButtonIndexBack = 2;

		private const int ButtonIndexMax = 3;

		public BlackSmithMenuMain _menuMain;

		private LegacyUIBlackSmithCostItemList.ListType _listType;

		/// <summary>
		/// This is the unique id of the item being worked on. It changes only when UpdateItemList
		/// gets a positive id, so passing 0 keeps the previous one. The material list types use it
		/// to leave out the item itself.
		/// </summary>
		private long _selectItemUId;

		private LegacyUIMenuWindow _window;

		private LegacyUITableView _scrollArea;

		private LegacyUIScrollbar _scrollbar;

		/// <summary>
		/// The constructor replaces this array; LocateObjects places element 0 above the scroll
		/// area and element 1 below it.
		/// </summary>
		private LegacyUIRawImage[] _scrollArrow = new LegacyUIRawImage[2];

		private ItemSort _itemSort;

		private FieldMessageResource _message;

		public LegacyUIBlackSmithCostItemList.SelectedCallBack selectedCallBack;

		public LegacyUIBlackSmithCostItemList.OnPointerUpSortButtonCallBack pointerUpFilterButtonCallBack;

		public LegacyUIBlackSmithCostItemList.OnPointerUpSortButtonCallBack pointerUpSortButtonCallBack;

		public LegacyUIBlackSmithCostItemList.OnPointerUpSortButtonCallBack pointerUpBackButtonCallBack;

		/// <summary>
		/// Holds one entry per listed row. Each entry's allIndex equals its position here, because
		/// the counter starts at 0 after ClearMenu and goes up once per Add; UpdateItem relies on
		/// this.
		/// </summary>
		private List<UIEquipBuildListData> _dataList = new List<UIEquipBuildListData>();

		/// <summary>
		/// This is the fixed pool of showItemNum row buttons, reused as the view scrolls.
		/// </summary>
		private List<LegacyUIBuildItemButton> _itemList = new List<LegacyUIBuildItemButton>();

		private ItemSortType _sortType;

		/// <summary>
		/// An empty array means no filtering; otherwise an item stays if at least one filter does
		/// not skip it.
		/// </summary>
		private int[] _filterList = new int[0];

		private Inventory _inventory;

		private SaveData _saveData;

		public int _viewIndex;

		private CustomText _emptyListText;

		private bool isUnselectedEnable;

		/// <summary>
		/// The constructor stores the caller's array reference, so later changes the caller makes
		/// to it are seen by IsSelctedItem.
		/// </summary>
		private BlackSmithSelectItem[] _selectedItems = new BlackSmithSelectItem[5];

		/// <summary>
		/// Rows are 136 high in a 512-high view, so about 3.8 rows show at once and five buttons
		/// cover a partly scrolled view.
		/// </summary>
		private int showItemNum = 5;

		private LegacyUIBlackSmithCostItemList.AnimationType _animType;

		/// <summary>
		/// The slide offset is minus the panel width on x, so the panel moves horizontally out of
		/// place.
		/// </summary>
		private Vector2 _animOffset;

		/// <summary>
		/// This is the rest position set by SetPosition; both animations start or end here.
		/// </summary>
		private Vector2 _rootPosition;

		private float _currentAnimTime;

		private float _animDuration;

		/// <summary>
		/// The steps must run in this order: the table view must exist before CreateMenuItems uses
		/// its content transform, and the arrows and scrollbar must exist before LocateObjects
		/// places them from the scroll area size.
		/// </summary>
		public LegacyUIBlackSmithCostItemList(UICanvas uiCanvas, FieldMessageResource message, Inventory inventory, SaveData saveData, BlackSmithSelectItem[] selectedItems) : base(uiCanvas.canvasTransform, "BlackSmithItemList")
		{
			this._message = message;
			this._inventory = inventory;
			this._saveData = saveData;
			this._selectedItems = selectedItems;
			base.SetAnchor(RectTransformAnchor.CenterRight);
			this._window = new LegacyUIMenuWindow(this._rectTransform);
			GameObject gameObject = GlobalData.CreateTableView();
			gameObject.transform.SetParent(base.gameObject.transform, false);
			this._scrollArea = gameObject.GetComponent<LegacyUITableView>();
			// Item and view sizes match ScrollAreaWidth and ScrollAreaHeight.
			this._scrollArea.SetItemSize(508, 136);
			this._scrollArea.SetSize(508f, 512f);
			this._scrollArea.SetTableViewListener(this);
			this.CreateMenuItems(this.showItemNum);
			this._scrollArrow = LegacyUITableView.CreateScrollArrows(base.gameObject.transform, true);
			this.CreateButtons();
			this._scrollbar = new LegacyUIScrollbar(base.gameObject.transform, LegacyUIScrollbar.ScrollDirection.Vertical);
			this._scrollbar.SetSize(8f, 512f);
			this._listType = LegacyUIBlackSmithCostItemList.ListType.All;
			this.isUnselectedEnable = true;
			this.LocateObjects();
		}

		/// <summary>
		/// The arrows have their own active flags, so they are set here as well; Update then
		/// changes them again each frame.
		/// </summary>
		public override void SetActive(bool b)
		{
			base.SetActive(b);
			for (int i = 0; i < this._scrollArrow.Length; i++)
			{
				this._scrollArrow[i].SetActive(b);
			}
		}

		public void SetEnabled(bool b)
		{
			this._scrollArea.SetEnableControl(b);
			this._window.SetEnableControl(b);
		}

		public void SetFilterList(int[] filterList)
		{
			this._filterList = filterList;
		}

		public int[] GetFilterList()
		{
			return this._filterList;
		}

		public void SetSortType(ItemSortType sortType)
		{
			this._sortType = sortType;
		}

		public ItemSortType GetSortType()
		{
			return this._sortType;
		}

		/// <summary>
		/// First clears every selection, then marks one entry per id. An entry that is already
		/// selected is skipped, so a repeated id marks the next entry with that id. For example,
		/// ids {7, 7} over three stack rows of item 7 mark the first two. Visible rows are redrawn
		/// only if the selecting flag changes isUnselectedEnable.
		/// </summary>
		public void SelectCostItems(long[] selectedIds, bool selecting)
		{
			for (int i = 0; i < this._dataList.Count; i++)
			{
				this._dataList[i].selected = false;
			}
			for (int i = 0; i < selectedIds.Length; i++)
			{
				for (int j = 0; j < this._dataList.Count; j++)
				{
					if (this._dataList[j] != null)
					{
						if (!this._dataList[j].selected)
						{
							if (this._dataList[j].uniqueData.uniqueId == selectedIds[i])
							{
								this._dataList[j].selected = true;
								break;
							}
						}
					}
				}
			}
			if (!selecting)
			{
				this.EnableUnselectedButton(false);
			}
			else
			{
				this.EnableUnselectedButton(true);
			}
		}

		/// <summary>
		/// Button 2 is the back (Cancel) button.
		/// </summary>
		public void ViewBackButton(bool view)
		{
			this._window.GetButton(2).gameObject.SetActive(view);
		}

		/// <summary>
		/// Clears and rebuilds the button pool, adding each new button to both the table view and
		/// _itemList.
		/// </summary>
		private void CreateMenuItems(int num)
		{
			this._scrollArea.ClearItems();
			this._itemList.Clear();
			for (int i = 0; i < num; i++)
			{
				LegacyUIBuildItemButton legacyUIBuildItemButton = new LegacyUIBuildItemButton(this._scrollArea.GetContentRectTransform(), this._message);
				legacyUIBuildItemButton.CreateObjects();
				this._scrollArea.AddItem(legacyUIBuildItemButton);
				this._itemList.Add(legacyUIBuildItemButton);
			}
		}

		private void CreateButtons()
		{
			this._window.CreateButtons(3);
			this._window.SetButton(0, LegacyUIMenuWindow.ButtonType.Normal, this._message.fieldMessage.GetMessage(604));
			this._window.SetButtonSize(0, 152f);
			this._window.SetButtonPosition(0, 8f);
			this._window.SetButton(1, LegacyUIMenuWindow.ButtonType.Normal, this._message.fieldMessage.GetMessage(602));
			this._window.SetButtonSize(1, 152f);
			this._window.SetButtonPosition(1, 168f);
			this._window.SetButton(2, LegacyUIMenuWindow.ButtonType.Cancel, this._message.blacksmithMessage.GetMessage(9));
			this._window.SetButtonSize(2, 128f);
			this._window.SetButtonPosition(2, -150f);
		}

		public override void Destroy()
		{
			this._scrollArea.ClearItems();
			UnityEngine.Object.DestroyImmediate(this.gameObject);
		}

		/// <summary>
		/// Must run every frame. Arrow 0 hides once scroll y reaches 1 and arrow 1 hides at 0 or
		/// below, and both hide when the content fits. The filter and sort presses play a sound and
		/// call their callbacks; the back button is polled in GetPushedFlagCloseButton instead.
		/// </summary>
		public void Update()
		{
			if (this._scrollArea.GetContentSize().y > this._scrollArea.GetSize().y)
			{
				if (this._scrollArea.GetScrollPosition().y >= 1f)
				{
					this._scrollArrow[0].SetActive(false);
				}
				else
				{
					this._scrollArrow[0].SetActive(true);
				}
				if (this._scrollArea.GetScrollPosition().y <= 0f)
				{
					this._scrollArrow[1].SetActive(false);
				}
				else
				{
					this._scrollArrow[1].SetActive(true);
				}
				this._scrollbar.SetScrollPosition(this._scrollArea.GetContentRectTransform().anchoredPosition.y);
			}
			else
			{
				this._scrollArrow[0].SetActive(false);
				this._scrollArrow[1].SetActive(false);
			}
			if (this._window.GetButton(0).GetPushedFlag())
			{
				SoundManager.PlaySE(1004);
				if (this.pointerUpFilterButtonCallBack != null)
				{
					this.pointerUpFilterButtonCallBack();
				}
			}
			if (this._window.GetButton(1).GetPushedFlag())
			{
				SoundManager.PlaySE(1004);
				if (this.pointerUpSortButtonCallBack != null)
				{
					this.pointerUpSortButtonCallBack();
				}
			}
		}

		public bool GetPushedFlagCloseButton()
		{
			// Presses are ignored while a slide animation runs; either the back button or the back
			// key counts.
			return !this.IsAnimation() && (this._window.GetButton(2).GetPushedFlag() || KeyConfig.ActionBackDown());
		}

		/// <summary>
		/// Only plays the sound and notifies the caller; hiding the panel is left to
		/// StartCloseAnimation.
		/// </summary>
		public void Close()
		{
			SoundManager.PlaySE(1001);
			if (this.pointerUpBackButtonCallBack != null)
			{
				this.pointerUpBackButtonCallBack();
			}
		}

		public void SetPrevScrollPosition()
		{
			this._scrollArea.SetPrevScrollPosition();
		}

		/// <summary>
		/// Fills at most showItemNum buttons: data row i goes to pool button (start + i) % 5. With
		/// a start index of 7, row 0 goes to button 2. The scrollbar shows only when the content is
		/// taller than the 512 view, and an empty list shows a message instead of rows.
		/// </summary>
		public void CreateList()
		{
			this._scrollArea.Init(1, this._dataList.Count);
			for (int i = 0; i < this.showItemNum; i++)
			{
				if (i >= this._dataList.Count)
				{
					break;
				}
				int index = (this._scrollArea.GetStartIndex() + i) % this.showItemNum;
				this.UpdateItem(index, i);
			}
			if (this._scrollArea.GetSize().y >= this._scrollArea.GetContentSize().y)
			{
				this._scrollArrow[0].SetActive(false);
				this._scrollArrow[1].SetActive(false);
				this._scrollbar.SetActive(false);
			}
			else
			{
				this._scrollbar.SetActive(true);
				this._scrollbar.SetScrollAreaSize(this._scrollArea.GetSize().y, this._scrollArea.GetContentSize().y);
			}
			if (this._dataList.Count > 0)
			{
				if (this._emptyListText != null)
				{
					this._emptyListText.gameObject.SetActive(false);
				}
			}
			else
			{
				if (this._emptyListText == null)
				{
					// The empty-list text is made once, on the first empty list, and is then
					// reused or hidden.
					this._emptyListText = GlobalData.CreateText();
					this._emptyListText.rectTransform.SetAnchor(RectTransformAnchor.Top);
					this._emptyListText.alignment = TextAnchor.MiddleCenter;
					this._emptyListText.transform.SetParent(this._rectTransform, false);
					this._emptyListText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
					this._emptyListText.SetFontSize(22);
					this._emptyListText.rectTransform.anchoredPosition = new Vector2(0f, -180f);
				}
				this._emptyListText.text = this._message.itemMenuMessage.GetMessage(1103);
				this._emptyListText.gameObject.SetActive(true);
			}
		}

		public override void SetSize(float width, float height)
		{
			base.SetSize(width, height);
			this._window.SetSize(width, height);
		}

		/// <summary>
		/// Records the rest position that the open and close animations return to.
		/// </summary>
		public override void SetPosition(float x, float y)
		{
			base.SetPosition(x, y);
			this._rootPosition = new Vector2(x, y);
			this.LocateObjects();
		}

		/// <summary>
		/// The arrows sit half the area height plus half an arrow height from the centre (256 +
		/// h/2). The scrollbar sits at 254 + half the arrow width + 2 to the right.
		/// </summary>
		private void LocateObjects()
		{
			this._scrollArrow[0].SetPosition(0f, this._scrollArea.GetSize().y / 2f + this._scrollArrow[0].GetSize().y / 2f);
			this._scrollArrow[1].SetPosition(0f, -(this._scrollArea.GetSize().y / 2f + this._scrollArrow[0].GetSize().y / 2f));
			this._scrollbar.SetPosition(this._scrollArea.GetSize().x / 2f + this._scrollArrow[1].GetSize().x / 2f + 2f, 0f);
		}

		public LegacyUIBuildItemButton Getbutton(int index)
		{
			return this._itemList[index];
		}

		public void ClearMenu()
		{
			this._dataList.Clear();
		}

		/// <summary>
		/// UpdateItemList calls this before reading the bag by index, so the list order follows
		/// whatever order ExecuteItemSort leaves in bag.items.
		/// </summary>
		private void Sort(ItemSortType sortType)
		{
			ItemBag bag = this._inventory.bag;
			if (this._itemSort == null)
			{
				this._itemSort = new ItemSort();
			}
			this._itemSort.SetItemSortType(sortType);
			this._itemSort.ExecuteItemSort(bag.items, bag.itemNum);
		}

		/// <summary>
		/// Rebuilds _dataList from scratch. An item is considered only if it is shown in the bag
		/// and has rarity data. In the switch, continue drops the item, while isEnable = false
		/// keeps it as a disabled row.
		/// </summary>
		public void UpdateItemList(int equipIndex, LegacyUIBlackSmithCostItemList.ListType listType, long selectItemUId)
		{
			if (selectItemUId > 0L)
			{
				this._selectItemUId = selectItemUId;
			}
			ItemBag bag = this._inventory.bag;
			CharacterData player = this._saveData.GetPlayer();
			this.Sort(this.GetSortType());
			this.ClearMenu();
			int allIndex = 0;
			for (int i = 0; i < bag.itemNum; i++)
			{
				UniqueItemData itemDataByIndex = bag.GetItemDataByIndex(i);
				ItemData itemData = itemDataByIndex.GetItemData(GlobalData.masterDatas);
				if (itemData.IsShownInItemBag())
				{
					RarityBaseData byId = GlobalData.masterRarityBaseData.GetById(itemData.rareRank);
					if (byId != null)
					{
						bool isEnable = true;
						// In these cases "continue" drops the item from the list entirely, while
						// isEnable=false keeps the row but shows it disabled.
						switch (listType)
						{
						// Equipment only (nonzero equipLevelupId), disabled once buildup has
						// reached the level cap for its current overLimit.
						case LegacyUIBlackSmithCostItemList.ListType.BuildEquip:
							if (itemData.equipLevelupId == 0)
							{
								continue;
							}
							if (byId.GetItemLevelMax(itemDataByIndex.overLimit) <= itemDataByIndex.buildup)
							{
								isEnable = false;
							}
							break;
						// Equipment with at least two copies of the same master id. A row is
						// disabled when no limit breaks remain: LimitBreakCount 3 with overLimit 3
						// gives 0.
						case LegacyUIBlackSmithCostItemList.ListType.LimitEquip:
							if (itemData.equipLevelupId == 0)
							{
								continue;
							}
							if (bag.CheckExistCountByMstId(itemData.id) >= 2)
							{
								if (byId.LimitBreakCount - itemDataByIndex.overLimit <= 0)
								{
									isEnable = false;
								}
							}
							else
							{
								continue;
							}
							break;
						// Leaves out the target item itself and anything that gives no experience.
						case LegacyUIBlackSmithCostItemList.ListType.BuildMaterial:
							if (this._selectItemUId == itemDataByIndex.uniqueId)
							{
								continue;
							}
							if (itemData.gainExp <= 0)
							{
								continue;
							}
							break;
						// Keeps only other copies that share the target's master id.
						case LegacyUIBlackSmithCostItemList.ListType.LimitMaterial:
							if (this._selectItemUId == itemDataByIndex.uniqueId)
							{
								continue;
							}
							if (bag.GetItemData(this._selectItemUId).itemId != itemData.id)
							{
								continue;
							}
							break;
						}
						ItemEquipType equipType;
						int equipSlotIndex;
						// Equipped items are marked My or Other. Both material list types drop
						// them entirely, and a zero character id leaves equipType at its default.
						int equipCharacterId = this._saveData.GetEquipCharacterId(itemDataByIndex.uniqueId, out equipType, out equipSlotIndex);
						UIEquipBuildListData uiequipBuildListData = new UIEquipBuildListData(this._dataList.Count, itemDataByIndex, itemData);
						if (player.id == equipCharacterId)
						{
							if (listType == LegacyUIBlackSmithCostItemList.ListType.BuildMaterial || listType == LegacyUIBlackSmithCostItemList.ListType.LimitMaterial)
							{
								continue;
							}
							uiequipBuildListData.equipType = UIItemListData.EquipType.My;
						}
						else if (equipCharacterId != 0)
						{
							if (listType == LegacyUIBlackSmithCostItemList.ListType.BuildMaterial || listType == LegacyUIBlackSmithCostItemList.ListType.LimitMaterial)
							{
								continue;
							}
							uiequipBuildListData.equipType = UIItemListData.EquipType.Other;
						}
						uiequipBuildListData.isEnable = isEnable;
						uiequipBuildListData.isMaterial = (itemData.equipLevelupId == 0);
						// The item survives if any filter does not skip it; it is dropped only
						// when every filter skips it.
						if (this._filterList.Length > 0)
						{
							bool skippedByAllFilters = true;
							for (int j = 0; j < this._filterList.Length; j++)
							{
								if (!LegacyUISortFilterPopup.IsSkipItemFilter((ItemFilterType)this._filterList[j], uiequipBuildListData.masterData))
								{
									skippedByAllFilters = false;
									break;
								}
							}
							if (skippedByAllFilters)
							{
								continue;
							}
						}
						// A stackable item gives one row per unit, and unit k (1-based) is
						// selected when the matching selected slot's stack is at least k. For
						// example, stack 4 with 2 selected marks the first two rows.
						if (!itemData.IsStack())
						{
							if (this.IsSelctedItem(itemDataByIndex.uniqueId, 1))
							{
								uiequipBuildListData.selected = true;
							}
							uiequipBuildListData.allIndex = allIndex++;
							this._dataList.Add(uiequipBuildListData);
						}
						else
						{
							int stack = itemDataByIndex.stack;
							for (int stackIndex = 0; stackIndex < stack; stackIndex++)
							{
								UIEquipBuildListData uiequipBuildListData2 = new UIEquipBuildListData(this._dataList.Count, itemDataByIndex, itemData);
								uiequipBuildListData2.isEnable = isEnable;
								uiequipBuildListData2.isMaterial = (itemData.equipLevelupId == 0);
								if (this.IsSelctedItem(itemDataByIndex.uniqueId, stackIndex + 1))
								{
									uiequipBuildListData2.selected = true;
								}
								uiequipBuildListData2.allIndex = allIndex++;
								this._dataList.Add(uiequipBuildListData2);
							}
						}
					}
				}
			}
			// Reset before CreateList because UpdateItem reads this flag when it decides whether
			// rows are enabled.
			this.isUnselectedEnable = true;
			this.CreateList();
			this._listType = listType;
			switch (this._listType)
			{
			case LegacyUIBlackSmithCostItemList.ListType.All:
				this._window.SetTitle(this._message.blacksmithMessage.GetMessage(6));
				break;
			case LegacyUIBlackSmithCostItemList.ListType.BuildEquip:
			case LegacyUIBlackSmithCostItemList.ListType.LimitEquip:
				this._window.SetTitle(this._message.blacksmithMessage.GetMessage(7));
				break;
			case LegacyUIBlackSmithCostItemList.ListType.BuildMaterial:
			case LegacyUIBlackSmithCostItemList.ListType.LimitMaterial:
				this._window.SetTitle(this._message.blacksmithMessage.GetMessage(8));
				break;
			}
			// Only BuildMaterial shows a count, starting at 0 of 5; SetSelectCnt updates it later.
			if (this._listType == LegacyUIBlackSmithCostItemList.ListType.BuildMaterial)
			{
				this._window.SetCount(TextUtil.CommonFraction(0, 5));
			}
			else
			{
				this._window.SetCount(string.Empty);
			}
		}

		/// <summary>
		/// The first slot whose unique id matches decides the result: true when its stack is at
		/// least num, even if later slots also match.
		/// </summary>
		private bool IsSelctedItem(long uniqueId, int num)
		{
			bool result = false;
			for (int i = 0; i < this._selectedItems.Length; i++)
			{
				BlackSmithSelectItem blackSmithSelectItem = this._selectedItems[i];
				if (blackSmithSelectItem != null)
				{
					if (blackSmithSelectItem.itemData.uniqueId == uniqueId)
					{
						if (blackSmithSelectItem.stack >= num)
						{
							result = true;
						}
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Outside BuildMaterial the count text is cleared, whatever cnt is.
		/// </summary>
		public void SetSelectCnt(int cnt)
		{
			if (this._listType != LegacyUIBlackSmithCostItemList.ListType.BuildMaterial)
			{
				this._window.SetCount(string.Empty);
			}
			else
			{
				this._window.SetCount(TextUtil.CommonFraction(cnt, 5));
			}
		}

		/// <summary>
		/// itemId is compared with unique ids. Every data row and every pool button with that id is
		/// cleared, which covers all stack rows of one item.
		/// </summary>
		public void DeselectItemButton(long itemId)
		{
			for (int i = 0; i < this._dataList.Count; i++)
			{
				if (this._dataList[i].uniqueData.uniqueId == itemId)
				{
					this._dataList[i].selected = false;
				}
			}
			for (int i = 0; i < this._itemList.Count; i++)
			{
				if (this._itemList[i].itemData.uniqueData.uniqueId == itemId)
				{
					this._itemList[i].itemData.selected = false;
					this._itemList[i].SetSelected(false);
				}
			}
		}

		/// <summary>
		/// Toggles the row's selection. allIndex serves only as a flag: it is kept (0 or more) on
		/// select and set to -1 on deselect, so the callback gets true or false.
		/// </summary>
		private void SelectItem(LegacyUIBuildItemButton button)
		{
			int allIndex = 0;
			if (!button.itemData.selected)
			{
				button.itemData.selected = true;
				button.SetSelected(true);
				allIndex = button.itemData.allIndex;
			}
			else
			{
				button.itemData.selected = false;
				button.SetSelected(false);
				allIndex = button.itemData.allIndex;
				allIndex = -1;
			}
			if (this.selectedCallBack != null)
			{
				this.selectedCallBack(button.itemData.uniqueData, allIndex >= 0);
			}
		}

		public bool GetIsUnselectedEnable()
		{
			return this.isUnselectedEnable;
		}

		/// <summary>
		/// Does nothing when the state is unchanged; otherwise it redraws every active pool button
		/// with its own startIndex and allIndex.
		/// </summary>
		public void EnableUnselectedButton(bool isEnable)
		{
			if (this.isUnselectedEnable == isEnable)
			{
				return;
			}
			this.isUnselectedEnable = isEnable;
			for (int i = 0; i < this._itemList.Count; i++)
			{
				if (this._itemList[i].IsActive())
				{
					this.UpdateItem(this._itemList[i].startIndex, this._itemList[i].itemData.allIndex);
				}
			}
		}

		/// <summary>
		/// Binds data row allIndex to pool button startIndex. An out-of-range button index is
		/// ignored, but allIndex must be a valid _dataList index. Material rows show 0/0; equipment
		/// shows buildup against the cap, with the extra flag when every limit break is used.
		/// </summary>
		public void UpdateItem(int startIndex, int allIndex)
		{
			if (startIndex >= this._itemList.Count)
			{
				return;
			}
			LegacyUIBuildItemButton legacyUIBuildItemButton = this._itemList[startIndex];
			legacyUIBuildItemButton.startIndex = startIndex;
			UIEquipBuildListData uiequipBuildListData = this._dataList[allIndex];
			RarityBaseData byId = GlobalData.masterRarityBaseData.GetById(uiequipBuildListData.masterData.rareRank);
			legacyUIBuildItemButton.tag = uiequipBuildListData.allIndex;
			legacyUIBuildItemButton.itemData = uiequipBuildListData;
			legacyUIBuildItemButton.SetItemName(uiequipBuildListData.masterData.name);
			legacyUIBuildItemButton.SetItemExplanation(uiequipBuildListData.masterData.explanation);
			if (uiequipBuildListData.isMaterial)
			{
				legacyUIBuildItemButton.SetLevel(0, 0);
				legacyUIBuildItemButton.SetLimitBreak(0, 0);
			}
			else
			{
				int level = uiequipBuildListData.uniqueData.buildup;
				int maxLevel = byId.GetItemLevelMax(uiequipBuildListData.uniqueData.overLimit);
				if (uiequipBuildListData.uniqueData.overLimit == byId.LimitBreakCount)
				{
					legacyUIBuildItemButton.SetLevel(level, maxLevel, true);
				}
				else
				{
					legacyUIBuildItemButton.SetLevel(level, maxLevel);
				}
				legacyUIBuildItemButton.SetLimitBreak(uiequipBuildListData.uniqueData.overLimit, byId.LimitBreakCount);
			}
			legacyUIBuildItemButton.SetRareRank(uiequipBuildListData.masterData.rareRank);
			legacyUIBuildItemButton.SetIcon();
			legacyUIBuildItemButton.SetElementalIcon(uiequipBuildListData.masterData.elementalType);
			legacyUIBuildItemButton.SetEquipType(uiequipBuildListData.equipType);
			legacyUIBuildItemButton.SetSelected(uiequipBuildListData.selected);
			// A selected row stays enabled so it can be deselected; an unselected row is disabled
			// if unselected rows are off or the row itself is disabled.
			if (!uiequipBuildListData.selected)
			{
				if (!this.isUnselectedEnable || !uiequipBuildListData.isEnable)
				{
					legacyUIBuildItemButton.SetEnabled(false);
					return;
				}
			}
			legacyUIBuildItemButton.SetEnabled(true);
		}

		/// <summary>
		/// Marks the data rows as disabled too, so later UpdateItem redraws keep unselected rows
		/// disabled; selected rows become enabled again on a redraw.
		/// </summary>
		public void DisableAllButtons()
		{
			for (int i = 0; i < this._dataList.Count; i++)
			{
				UIEquipBuildListData uiequipBuildListData = this._dataList[i];
				uiequipBuildListData.isEnable = false;
			}
			for (int i = 0; i < this._itemList.Count; i++)
			{
				LegacyUIBuildItemButton legacyUIBuildItemButton = this._itemList[i];
				if (legacyUIBuildItemButton != null)
				{
					legacyUIBuildItemButton.SetEnabled(false);
				}
			}
		}

		/// <summary>
		/// Ignored while the menu is busy. Each active button that reports the press toggles its
		/// selection and plays its sound.
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			if (this._menuMain.isBusy())
			{
				return;
			}
			this._viewIndex = viewIndex;
			for (int i = 0; i < this._itemList.Count; i++)
			{
				LegacyUIBuildItemButton legacyUIBuildItemButton = this._itemList[i];
				if (legacyUIBuildItemButton.gameObject.activeSelf)
				{
					if (legacyUIBuildItemButton.GetPushedFlag(e))
					{
						this.SelectItem(legacyUIBuildItemButton);
						legacyUIBuildItemButton.PlayPushedSound(e);
					}
				}
			}
		}

		/// <summary>
		/// Records the view index before the busy check, unlike OnPointerUp, and changes nothing
		/// else.
		/// </summary>
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
			this._viewIndex = viewIndex;
			if (this._menuMain.isBusy())
			{
				return;
			}
			for (int i = 0; i < this._itemList.Count; i++)
			{
				LegacyUIBuildItemButton legacyUIBuildItemButton = this._itemList[i];
				if (legacyUIBuildItemButton.gameObject.activeSelf)
				{
				}
			}
		}

		/// <summary>
		/// Releases and nulls the pool; after this, any method that reads _itemList cannot be used.
		/// </summary>
		public void Release()
		{
			if (this._itemList != null)
			{
				for (int i = 0; i < this._itemList.Count; i++)
				{
					this._itemList[i].Release();
					this._itemList[i] = null;
				}
				this._itemList = null;
			}
		}

		/// <summary>
		/// Starts one panel width to the left and slides in over 0.2 s. Input stays off until
		/// UpdateAnimation finishes.
		/// </summary>
		public void StartOpenAnimation()
		{
			this._animType = LegacyUIBlackSmithCostItemList.AnimationType.Open;
			this._currentAnimTime = 0f;
			this._animDuration = 0.2f;
			this._animOffset = new Vector2(-base.GetSize().x, 0f);
			this._rectTransform.anchoredPosition = this._rootPosition + this._animOffset;
			this.SetEnabled(false);
			this.SetActive(true);
		}

		/// <summary>
		/// Slides from rest to one panel width left over 0.15 s, and the panel is hidden at the
		/// end.
		/// </summary>
		public void StartCloseAnimation()
		{
			this._animType = LegacyUIBlackSmithCostItemList.AnimationType.Close;
			this._currentAnimTime = 0f;
			this._animDuration = 0.15f;
			this._animOffset = new Vector2(-base.GetSize().x, 0f);
			this._rectTransform.anchoredPosition = this._rootPosition;
			this.SetEnabled(false);
		}

		public bool IsAnimation()
		{
			return this._animType != LegacyUIBlackSmithCostItemList.AnimationType.None;
		}

		/// <summary>
		/// Must be called each frame. t can pass 1 on the last frame, so the position is snapped
		/// back to _rootPosition afterwards. At about 0.016 s per frame, opening takes about 13
		/// frames. A closed panel is left hidden at its rest position, ready for the next open.
		/// </summary>
		public void UpdateAnimation()
		{
			if (this._animType == LegacyUIBlackSmithCostItemList.AnimationType.None)
			{
				return;
			}
			this._currentAnimTime += Time.deltaTime;
			float t = this._currentAnimTime / this._animDuration;
			switch (this._animType)
			{
			case LegacyUIBlackSmithCostItemList.AnimationType.Open:
				this._rectTransform.anchoredPosition = MathHelper.Lerp(this._rootPosition + this._animOffset, this._rootPosition, EaseHelper.QuadEaseOut(t));
				break;
			case LegacyUIBlackSmithCostItemList.AnimationType.Close:
				this._rectTransform.anchoredPosition = MathHelper.Lerp(this._rootPosition, this._rootPosition + this._animOffset, EaseHelper.QuadEaseOut(t));
				break;
			}
			if (this._currentAnimTime >= this._animDuration)
			{
				if (this._animType == LegacyUIBlackSmithCostItemList.AnimationType.Open)
				{
					this.SetEnabled(true);
				}
				else
				{
					this.SetActive(false);
				}
				this._rectTransform.anchoredPosition = this._rootPosition;
				this._animType = LegacyUIBlackSmithCostItemList.AnimationType.None;
			}
		}
	}
}
