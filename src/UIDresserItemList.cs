/*
 * Builds and drives a sliding window that lists the dresser costume items in the inventory bag,
 * with filter, sort and decision buttons. The constructor builds an animated root, a menu window
 * and a reusable vertical scroll area of five item buttons. UpdateItemList sorts the bag, filters
 * it into UIItemListData rows and hands them to the scroll area, which calls UpdateItem to bind a
 * row to a button as the list scrolls. Update polls the window buttons each frame and OnPointerUp
 * reports item taps, both through public callbacks, while SelectItem and DeselectItem keep row
 * flags and visible buttons in step.
 */
namespace Briletro {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// It is a LegacyUITableViewListener so the scroll area can pass it pointer events, and an
    /// IUIAnimationLoop so the animation object can call UpdateLoopAnimation.
    /// </summary>
    public class UIDresserItemList : IUIAnimationLoop, LegacyUITableViewListener {
        public delegate void OnPointerUpCallBack(UIItemListData itemData);
        public delegate void OnPointerUpDecisionCallBack();
        public delegate void OnPointerUpSortButtonCallBack();

        /// <summary>
        /// Full window size, which the constructor applies to both the animation root and the
        /// window through SetSize.
        /// </summary>
        public const int Width = 552;
        public const int Height = 636;

        /// <summary>
        /// Viewport of the scroll area; the width is also used as each row's width.
        /// </summary>
        public const int ScrollAreaWidth = 512;
        public const int ScrollAreaHeight = 512;

        /// <summary>
        /// Only this many button objects are built, and they are rebound to data rows through
        /// UpdateItem rather than one button per row.
        /// </summary>
        private const int ScrollItemNum = 5;

        /// <summary>
        /// Holds the UIItemListData rows and displays them on LegacyUIItemButton objects.
        /// </summary>
        private LegacyUIListBase<UIItemListData, LegacyUIItemButton> _scrollArea;

        private LegacyUIAnimationObjectNew _animObject;
        private LegacyUIMenuWindow _window;

        private ItemSort _itemSort;
        /// <summary>
        /// Starts as an empty array rather than null, so UpdateItemList has an array to pass to the
        /// filter check before SetFilterList is called.
        /// </summary>
        private SortFilterTypeData[] _filterList = new SortFilterTypeData[0];

        public OnPointerUpCallBack pointerUpCallBack;
        public OnPointerUpDecisionCallBack pointerUpDecisionCallBack;
        /// <summary>
        /// The filter and sort callbacks share one delegate type and are fired from Update.
        /// </summary>
        public OnPointerUpSortButtonCallBack pointerUpFilterButtonCallBack;
        public OnPointerUpSortButtonCallBack pointerUpSortButtonCallBack;

        private FieldMessageResource _message;
        private ItemSortType _sortType;

        /// <summary>
        /// Indexes into the window's buttons; Max is the count passed to CreateButtons.
        /// </summary>
        private enum ButtonIndex {
            Decision = 0,
            Filter = 1,
            Sort = 2,
            Max,
        }

        private MasterDatas _masterDatas;
        private Inventory _inventory;

        private LegacyUICreator _uiCreator;

        public UIDresserItemList(UICanvas uiCanvas, FieldMessageResource message, MasterDatas masterDatas, Inventory inventory, LegacyUICreator uiCreator) {
            _message = message;
            _masterDatas = masterDatas;
            _inventory = inventory;
            _uiCreator = uiCreator;

            // The animation object is the root: the window and scroll area are created under its
            // transform, so showing, hiding and sliding it carries them along.
            _animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "DresserItemList");
            _animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
            _animObject.SetAnchor(RectTransformAnchor.MiddleLeft);
            // Starts hidden until SetActive or the open animation shows it.
            _animObject.SetActive(false);
            // Registers this object so the animation object can drive UpdateLoopAnimation.
            _animObject.SetLoopObject(this);

            RectTransform parentTransform = _animObject.GetTransform();

            _window = new LegacyUIMenuWindow(parentTransform, uiCreator);
            _window.SetTitle(_message.dresserMenuMessage.GetMessage(1));

            _scrollArea = new LegacyUIListBase<UIItemListData, LegacyUIItemButton>(parentTransform, "ScrollArea");
            // Rows are as wide as the scroll area and 136 high.
            _scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, 136, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
            // The scroll area calls UpdateItem whenever it needs a data row drawn on one of the
            // reused buttons.
            _scrollArea.updateItemCallBack = UpdateItem;
            _scrollArea.SetReuse(true);

            // The buttons are created after the scroll area exists because CreateMenuItems places
            // them under its content transform.
            CreateMenuItems(ScrollItemNum, uiCreator);
            CreateButtons();

            SetSize(Width, Height);
            LocateObjects();
        }

        private void CreateMenuItems(int num, LegacyUICreator uiCreator) {
            _scrollArea.CreateMenuItems(num);
            RectTransform contentTransform = _scrollArea.GetContentRectTransform();
            for (int i = 0; i < num; ++i) {
                LegacyUIItemButton item;
                // Only button 0 is built from scratch. Every later button clones button 0's
                // GameObject, so button 0 must already be added to the scroll area before the loop
                // reaches i = 1.
                if (i < 1) {
                    item = new LegacyUIItemButton(contentTransform, _message);
                    item.CreateObjects(uiCreator);
                } else {
                    GameObject gameObject = GameObject.Instantiate(_scrollArea.GetItem(0).gameObject);
                    item = new LegacyUIItemButton(_message);
                    item.Duplicate(contentTransform, gameObject);
                }
                _scrollArea.AddScrollItem(item);
            }
        }

        private void CreateButtons() {
            // Creates three buttons (Max = 3), then gives each a label from the message tables, a
            // width and a horizontal offset: Decision at -157 with width 174, Filter at 52 and
            // Sort at 182, both 128 wide.
            _window.CreateButtons((int)ButtonIndex.Max);
            _window.SetButton((int)ButtonIndex.Filter, LegacyUIMenuWindow.ButtonType.Normal, _message.fieldMessage.GetMessage(604));
            _window.SetButtonSize((int)ButtonIndex.Filter, 128f);
            _window.SetButtonPosition((int)ButtonIndex.Filter, 52f);
            _window.SetButton((int)ButtonIndex.Sort, LegacyUIMenuWindow.ButtonType.Normal, _message.fieldMessage.GetMessage(602));
            _window.SetButtonSize((int)ButtonIndex.Sort, 128f);
            _window.SetButtonPosition((int)ButtonIndex.Sort, 182f);
            _window.SetButton((int)ButtonIndex.Decision, LegacyUIMenuWindow.ButtonType.Normal, _message.dresserMenuMessage.GetMessage(2));
            _window.SetButtonSize((int)ButtonIndex.Decision, 174f);
            _window.SetButtonPosition((int)ButtonIndex.Decision, -157f);
        }

        /// <summary>
        /// Setting each reference to null after destroying it makes a second Destroy call do
        /// nothing.
        /// </summary>
        public void Destroy() {
            if (_scrollArea != null) {
                _scrollArea.Destroy();
                _scrollArea = null;
            }

            if (_animObject != null) {
                _animObject.Destroy();
                _animObject = null;
            }
        }

        public void Update() {
            // The scroll area updates first. The buttons are then checked in the order Filter,
            // Sort, Decision, and the first pushed one plays sound effect 1004, fires its callback
            // if one is set and returns, so at most one button acts per frame.
            _scrollArea.Update();

            if (_window.GetButton((int)ButtonIndex.Filter).GetPushedFlag()) {
                SoundManager.PlaySE(1004);

                if (pointerUpFilterButtonCallBack != null) {
                    pointerUpFilterButtonCallBack();
                }
                return;
            }
            if (_window.GetButton((int)ButtonIndex.Sort).GetPushedFlag()) {
                SoundManager.PlaySE(1004);

                if (pointerUpSortButtonCallBack != null) {
                    pointerUpSortButtonCallBack();
                }
                return;
            }
            if (_window.GetButton((int)ButtonIndex.Decision).GetPushedFlag()) {
                SoundManager.PlaySE(1004);

                if (pointerUpDecisionCallBack != null) {
                    pointerUpDecisionCallBack();
                }
                return;
            }
        }


        public void SetSize(float width, float height) {
            _animObject.SetSize(width, height);
            _window.SetSize(width, height);
        }

        public Vector2 GetSize() {
            return _animObject.GetSize();
        }

        public void SetPosition(float x, float y) {
            _animObject.SetPosition(x, y);
            LocateObjects();
        }

        private void LocateObjects() {
        }

        /// <summary>
        /// Counts the reused button objects, not the data rows; GetDataCount on the scroll area
        /// gives the rows.
        /// </summary>
        public int GetButtonCount() {
            return _scrollArea.GetItemCount();
        }

        public LegacyUIItemButton GetButton(int index) {
            return _scrollArea.GetItem(index);
        }

        public void SetActive(bool b) {
            _animObject.SetActive(b);
        }

        public bool IsAnimation() {
            return _animObject.IsAnimation();
        }

        /// <summary>
        /// Switches input for the scroll items and the window buttons together; the open and close
        /// animations call it.
        /// </summary>
        public void TotalizedEnableStatedChanged(bool b) {
            _scrollArea.SetEnableControl(b);
            _window.SetEnableControl(b);
        }

        /// <summary>
        /// The array is kept as given and takes effect on the next UpdateItemList.
        /// </summary>
        public void SetFilterList(SortFilterTypeData[] filterList) {
            _filterList = filterList;
        }

        public SortFilterTypeData[] GetFilterList() {
            return _filterList;
        }

        /// <summary>
        /// Only stored here; UpdateItemList passes it to Sort on its next call.
        /// </summary>
        public void SetSortType(ItemSortType sortType) {
            _sortType = sortType;
        }

        public ItemSortType GetSortType() {
            return _sortType;
        }

        public void SetFilterButtonActive(bool b) {
            _window.GetButton((int)ButtonIndex.Filter).gameObject.SetActive(b);
        }

        public void SetSortButtonActive(bool b) {
            _window.GetButton((int)ButtonIndex.Sort).gameObject.SetActive(b);
        }

        public void UpdateItemList() {
            ItemBag bag = _inventory.bag;

            // The bag is sorted before the loop reads it by index, so rows appear in the order
            // ItemSort leaves bag.items and each row's index i refers to that order.
            Sort(GetSortType());

            // Old rows are cleared so every call rebuilds the list from the current bag.
            _scrollArea.ClearData();
            for (int i = 0; i < bag.itemNum; ++i) {
                UniqueItemData itemData = bag.GetItemDataByIndex(i);
                ItemData masterData = itemData.GetItemData(_masterDatas);

                // バッグにしまう事が出来るもののみ表示対象にする
                if (!masterData.IsShownInItemBag()) {
                    continue;
                }

                // デレッサー以外は対象外
                if (!masterData.IsDresser()) {
                    continue;
                }

                // デレッサー内の衣装以外は対象外
                if (!masterData.IsAvatar()) {
                    continue;
                }

                // フィルターに引っかかる場合は対象外
                if (LegacyUISortFilterItem.IsSkipFilter(masterData, _filterList)) {
                    continue;
                }

                // The row keeps the bag index i along with the unique and master data.
                UIItemListData item = new UIItemListData(i, itemData, masterData);

                // コア
                if (masterData.IsEquipSlotCore()) {
                    if (masterData.IsStack()) {
                        // 使える数が0以下の場合は対象外
                        int attachEquipSlotCount = bag.GetAttachEquipSlotCount(itemData.uniqueId);
                        // A stacked core loses the count already attached to equipment slots. For
                        // example, a stack of 3 with 3 attached becomes 0 and the row is skipped,
                        // while with 1 attached it shows 2.
                        item.itemStack -= attachEquipSlotCount;
                        if (item.itemStack < 1) {
                            continue;
                        }
                    }
                    else {
                        // スロットに派手されているものは対象外
                        if (bag.IsAttachEquipSlot(itemData.uniqueId)) {
                            continue;
                        }
                    }
                }

                // 装備できるものはロックボタンを表示
                item.itemIconType = LegacyUIUtil.GetItemIcon(masterData, _masterDatas);
                // Only weapons and armor get canLockItem; every other row keeps the value set by
                // UIItemListData.
                if (masterData.IsWeapon() || masterData.IsArmor()) {
                    item.canLockItem = true;
                }

                _scrollArea.AddData(item);
            }

            // InitList is called only after every AddData, so the scroll area starts from the
            // complete row set.
            _scrollArea.InitList();

            // 表示できるものが無い場合は何も無い事を表示しておく
            _scrollArea.ShowEmptyText(_message.itemMenuMessage.GetMessage(1103), _uiCreator);
        }

        /// <summary>
        /// startIndex picks the reused button and allIndex the data row. The button stores the
        /// row's allIndex in tag and the row in itemData, which OnPointerUp, SelectItem and
        /// DeselectItem read back.
        /// </summary>
        public void UpdateItem(int startIndex, int allIndex) {
            LegacyUIItemButton button = _scrollArea.GetItem(startIndex);
            UIItemListData item = _scrollArea.GetData(allIndex);

            String explanation = item.masterData.explanation;
            // 覚醒装備有効の表記を追加しておく
            if (item.masterData.IsEquipSlotCore()) {
                // For cores, message 1072 is filled with the master explanation and the core's
                // passive name through TextUtil.Replace.
                explanation = TextUtil.Replace(_message.fieldMessage.GetMessage(1072), explanation, TextUtil.GetCorePassiveName(item.uniqueData, _message, _masterDatas));
            }

            button.tag = item.allIndex;
            button.itemData = item;
            button.SetItemName(item.masterData.name);
            button.SetItemExplanation(explanation);
            button.SetAwaken(item.masterData.awakenType);
            button.SetRareRank(item.masterData.rareRank);
            button.SetIcon();
            button.SetElementalIcon(item.masterData.elementalType);
            button.SetAcceAdjust(item.uniqueData.IsAcceAdjusted());
            button.SetItemLevel(_masterDatas);
            button.SetSlot();
            button.SetItemLocked();
            // Each binding re-enables the button because a reused button may still be disabled
            // from a locked row it showed before.
            button.SetEnabled(true);

            // ロック
            if (item.uniqueData.locked) {
                // A locked row takes precedence over its selected flag: it is greyed and disabled
                // however selected is set.
                LockedButton(item, button);
                button.SetColor(UIGlobal.GRAYOUT_COLOR);
            }
            else {
                // 通常時
                if (item.selected) {
                    SelectedButton(item, button);
                }
                else {
                    // Unlocked rows get their look from the selected flag, so a row scrolled back
                    // into view keeps a selection made earlier.
                    DeselectedButton(item, button);
                }
                button.SetColor(Color.white);
            }
        }

        public void OnPointerDown(PointerEventData e, int viewIndex) {
        }

        public void OnPointerUp(PointerEventData e, int viewIndex) {
            // Only active buttons are checked, and the first pushed one passes its bound row to
            // pointerUpCallBack before the loop stops.
            for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
                LegacyUIItemButton button = _scrollArea.GetItem(i);
                if (!button.IsActive()) {
                    continue;
                }
                if (button.GetPushedButtonFlag(e)) {
                    if (pointerUpCallBack != null) {
                        pointerUpCallBack(button.itemData);
                    }
                    break;
                }
            }
        }

        public void SetPrevScrollPosition() {
            _scrollArea.SetPrevScrollPosition();
        }

        private void Sort(ItemSortType sortType) {
            ItemBag bag = _inventory.bag;
            // ItemSort is created on first use and kept for later sorts.
            if (_itemSort == null) {
                _itemSort = new ItemSort();
            }

            _itemSort.SetItemSortType(sortType);
            // Caches data for the sort type from the bag, then sorts the first itemNum entries of
            // bag.items.
            _itemSort.CacheBySortType(sortType, bag.items, bag.itemNum, _masterDatas, bag);
            _itemSort.ExecuteItemSort(bag.items, bag.itemNum);
        }

        public void SelectItem(UIItemListData itemData) {
            // Rows are matched by reference, and every row equal to itemData is marked selected.
            for (int i = 0; i < _scrollArea.GetDataCount(); ++i) {
                UIItemListData item = _scrollArea.GetData(i);
                if (item == itemData) {
                    item.selected = true;
                }
            }
            // Only a button currently bound to the row is restyled. A row scrolled out of view has
            // no button, and UpdateItem applies its flag when it comes back.
            for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
                LegacyUIItemButton button = _scrollArea.GetItem(i);
                if (button.itemData == itemData) {
                    SelectedButton(itemData, button);
                    break;
                }
            }
        }

		public void DeselectItem(UIItemListData itemData) {
			// Clears the first row matching by reference, then restyles its visible button if one
			// is bound.
			for (int i = 0; i < _scrollArea.GetDataCount(); ++i) {
				UIItemListData item = _scrollArea.GetData(i);
				if ( item == itemData ) {
					item.selected = false;
					break;
				}
			}
			for (int i = 0; i < _scrollArea.GetItemCount(); ++i) {
				LegacyUIItemButton button = _scrollArea.GetItem(i);
				if ( button.itemData == itemData ) {
					DeselectedButton(itemData, button);
					break;
				}
			}
		}

        public void SetButtonEnabled(bool b) {
            // true shows Decision as Selected and enables it, while false shows it as Invalid and
            // disables it. The enable change goes through SetEnableControlReserve rather than
            // being set directly.
            if (b) {
                _window.SetButtonType((int)ButtonIndex.Decision, LegacyUIMenuWindow.ButtonType.Selected);
            }
            else {
                _window.SetButtonType((int)ButtonIndex.Decision, LegacyUIMenuWindow.ButtonType.Invalid);
            }
            _window.GetButton((int)ButtonIndex.Decision).SetEnableControlReserve(b);
        }

        private void SelectedButton(UIItemListData item, LegacyUIItemButton button) {
            // A selected row shows the Remove button type and a deselected row the Select type.
            button.SetSelected(true);
            button.SetButtonType(LegacyUIItemButton.ButtonType.Remove);
        }

        private void DeselectedButton(UIItemListData item, LegacyUIItemButton button) {
            button.SetSelected(false);
            button.SetButtonType(LegacyUIItemButton.ButtonType.Select);
        }

        private void LockedButton(UIItemListData item, LegacyUIItemButton button) {
            // A locked row is shown as deselected and disabled, and its button type is left as it
            // was.
            button.SetSelected(false);
            button.SetEnabled(false);
        }

        public void StartOpenAnimation() {
            // Input is turned on as opening starts and off as closing starts, so the list takes no
            // taps while sliding out.
            _animObject.StartOpenAnimation();
            TotalizedEnableStatedChanged(true);
        }

        public void StartCloseAnimation() {
            _animObject.StartCloseAnimation();
            TotalizedEnableStatedChanged(false);
        }

        public void UpdateLoopAnimation(float t) {
            // Passes the loop animation value on to the scroll area.
            _scrollArea.UpdateLoopAnimation(t);
        }
    }
}
