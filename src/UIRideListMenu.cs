/*
 * Drives the ride list panel each frame: the owner calls Update for scroll input and the window
 * buttons, InitList to load rows, then a select method to mark a row. The scroll area reuses a
 * fixed set of row objects, and UpdateItem binds a row to a data index by storing that index in
 * the row's tag. OnPointerUp and RefreshItems read the tag back to reach the data. Select keeps
 * selectedItem and each item's selected flag in step, and every callback is checked for null
 * before use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター一覧: the ride list window of the ride menu (UIRideMenu), sliding in from the
	/// left, with a filter and a sort button. Each row shows the ride's name, rank, level and what
	/// its button does (UIRideListItemData.ButtonType). Tapping a row selects it
	/// (pointerUpSelectedCallback); tapping the selected row presses its button
	/// (pointerUpButtonCallback), when it has one.
	/// </summary>
	public class UIRideListMenu : IUIAnimationLoop, LegacyUITableViewListener
	{
		/// <summary>
		/// Max is the number of window buttons; it sizes the button array and bounds the loop in
		/// Update.
		/// </summary>
		public enum WindowButtonIndex
		{
			Filter,
			Sort,
			Max,
		}

		public delegate void OnPointerUpSelectedCallback(UIRideListItemData itemData);
		public delegate void OnPointerUpButtonCallback(UIRideListItemData itemData, UIRideListItemData.ButtonType buttonType);
		public delegate void OnPointerUpWindowButtonCallback(WindowButtonIndex buttonIndex);

		public const int Width = 552;
		public const int Height = 636;
		private const int ScrollAreaWidth = 512;
		private const int ScrollAreaHeight = 512;
		private const int ItemHeight = 80;
		/// <summary>
		/// Eight row objects serve a 512-high area of 80-high rows, which shows 6.4 rows at once,
		/// so the reused rows cover the view while it scrolls.
		/// </summary>
		private const int ScrollItemNum = 8;

		public OnPointerUpSelectedCallback pointerUpSelectedCallback;
		public OnPointerUpButtonCallback pointerUpButtonCallback;
		public OnPointerUpWindowButtonCallback pointerUpWindowButtonCallback;

		private RideMenuContext context;
		private LegacyUIAnimationObjectNew animObject;
		private LegacyUIMenuWindow window;
		private LegacyUIListBase<UIRideListItemData, LegacyUIMenuButton> scrollArea;
		/// <summary>
		/// The selected data item, or null. While Select and InitList keep the flags in step, it is
		/// the only item whose selected flag is set.
		/// </summary>
		private UIRideListItemData selectedItem;

		public UIRideListMenu(UICanvas uiCanvas, RideMenuContext inContext, LegacyUICreator uiCreator)
		{
			context = inContext;
			Message message = context.messageResource.rideMessage;

			animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "RideList");
			animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			animObject.SetAnchor(RectTransformAnchor.MiddleLeft);
			animObject.SetActive(false);
			animObject.SetLoopObject(this);
			RectTransform parentTransform = animObject.GetTransform();

			window = new LegacyUIMenuWindow(parentTransform, uiCreator);
			window.SetTitle(message.GetMessage(741));
			window.CreateButtons((int)WindowButtonIndex.Max);
			window.SetButton((int)WindowButtonIndex.Filter, LegacyUIMenuWindow.ButtonType.Normal, context.messageResource.fieldMessage.GetMessage(604));
			window.SetButtonSize((int)WindowButtonIndex.Filter, 128f);
			window.SetButtonPosition((int)WindowButtonIndex.Filter, 52f);
			window.SetButton((int)WindowButtonIndex.Sort, LegacyUIMenuWindow.ButtonType.Normal, context.messageResource.fieldMessage.GetMessage(602));
			window.SetButtonSize((int)WindowButtonIndex.Sort, 128f);
			window.SetButtonPosition((int)WindowButtonIndex.Sort, 182f);

			scrollArea = new LegacyUIListBase<UIRideListItemData, LegacyUIMenuButton>(parentTransform, "ScrollArea");
			scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, ItemHeight, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			scrollArea.updateItemCallBack = UpdateItem;
			scrollArea.SetReuse(true);
			UIRideListMenu.CreateRows(scrollArea, uiCanvas, uiCreator, ScrollItemNum, ScrollAreaWidth, ItemHeight);

			SetSize(Width, Height);
		}

		//! 一行目だけ作り, 残りはその複製.
		internal static void CreateRows<TData>(LegacyUIListBase<TData, LegacyUIMenuButton> list, UICanvas uiCanvas, LegacyUICreator uiCreator, int num, float width, float height)
		{
			// All num slots are created first and rows are added in order, so by the time i
			// reaches 1 the first row exists as the clone source.
			list.CreateMenuItems(num);
			RectTransform contentTransform = list.GetContentRectTransform();
			for (int i = 0; i < num; ++i) {
				LegacyUIMenuButton item;
				if (i < 1) {
					item = new LegacyUIMenuButton(uiCanvas, contentTransform, uiCreator);
					item.SetSize(width, height);
					// The image is inset by 8 in each dimension, for example 504 by 72 inside a
					// 512 by 80 row.
					item.SetImageSize(width - 8, height - 8);
				} else {
					item = new LegacyUIMenuButton();
					item.Duplicate(contentTransform, Object.Instantiate(list.GetItem(0).gameObject));
				}
				list.AddScrollItem(item);
			}
		}

		public void Destroy()
		{
			if (scrollArea != null) {
				scrollArea.Destroy();
				scrollArea = null;
			}
			if (animObject != null) {
				animObject.Destroy();
				animObject = null;
			}
		}

		//! 窓のボタンは一度に一つだけ伝える.
		public void Update()
		{
			// Scroll input is handled before the buttons. The loop stops at the first pushed
			// button, so Filter wins over Sort in the same frame, and it returns whether or not a
			// callback is set.
			scrollArea.Update();
			for (int i = 0; i < (int)WindowButtonIndex.Max; ++i) {
				if (window.GetButton(i).GetPushedFlag()) {
					if (pointerUpWindowButtonCallback != null) {
						pointerUpWindowButtonCallback((WindowButtonIndex)i);
					}
					return;
				}
			}
		}

		//! 一覧を入れ替える. 選択は残さない.
		public void InitList(List<UIRideListItemData> dataList)
		{
			// Forgetting the old selection first keeps Select from later unmarking an item that is
			// no longer listed, and each new item's flag is cleared so no row starts highlighted.
			selectedItem = null;
			scrollArea.ClearData();
			for (int i = 0; i < dataList.Count; ++i) {
				dataList[i].selected = false;
				scrollArea.AddData(dataList[i]);
			}
			scrollArea.InitList();
		}

		//! 先頭を選ぶ (一覧が空なら null を伝える).
		public void SelectItemFirst()
		{
			Select(scrollArea.GetDataCount() > 0 ? scrollArea.GetData(0) : null, true);
		}

		//! その騎乗キャラクターを選んで伝える (無ければ先頭).
		public void SelectItem(int rideMasterId)
		{
			// Find searches the data linearly by master id. An id that is not listed falls back to
			// the first row, or to null on an empty list.
			UIRideListItemData itemData = Find(rideMasterId);
			if (itemData == null) {
				SelectItemFirst();
				return;
			}
			Select(itemData, true);
		}

		//! 作り直した一覧で選択だけを戻す (伝えない).
		public void SetSelectedItem(int rideMasterId)
		{
			// If the id is no longer listed, nothing stays selected.
			Select(Find(rideMasterId), false);
		}

		public void SetPrevScrollPosition()
		{
			scrollArea.SetPrevScrollPosition();
		}

		private UIRideListItemData Find(int rideMasterId)
		{
			for (int i = 0; i < scrollArea.GetDataCount(); ++i) {
				if (scrollArea.GetData(i).rideCharaData.id == rideMasterId) {
					return scrollArea.GetData(i);
				}
			}
			return null;
		}

		private void Select(UIRideListItemData itemData, bool notify)
		{
			if (selectedItem != null) {
				selectedItem.selected = false;
			}
			// Passing null clears the selection; when notify is set, the callback still fires with
			// null.
			selectedItem = itemData;
			if (selectedItem != null) {
				selectedItem.selected = true;
			}
			RefreshItems();
			if (notify && pointerUpSelectedCallback != null) {
				pointerUpSelectedCallback(itemData);
			}
		}

		private void RefreshItems()
		{
			for (int i = 0; i < scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = scrollArea.GetItem(i);
				// The tag bounds check skips rows whose tag does not point into the current data,
				// for example after the list has been refilled with fewer items.
				if (item.IsActive() && item.tag >= 0 && item.tag < scrollArea.GetDataCount()) {
					UpdateItem(i, item.tag);
				}
			}
		}

		public void UpdateItem(int startIndex, int allIndex)
		{
			LegacyUIMenuButton item = scrollArea.GetItem(startIndex);
			UIRideListItemData itemData = scrollArea.GetData(allIndex);
			// The tag records which data item this reused row now shows; RefreshItems and
			// OnPointerUp rely on it.
			item.tag = allIndex;
			Message message = context.messageResource.rideMessage;
			// Message 742 is filled with the ride's name, rank and level through TextUtil.Replace.
			string text = TextUtil.Replace(message.GetMessage(742), itemData.rideCharaData.name, itemData.rideGrowth.rank.ToString(), itemData.rideGrowth.level.ToString());
			if (itemData.buttonType != UIRideListItemData.ButtonType.None) {
				// The button label is message 750 plus the enum value, so each ButtonType reads
				// its own consecutive message; a value of 2 would read 752.
				text += " " + message.GetMessage(750 + (int)itemData.buttonType);
			}
			item.SetText(text);
			item.SetButtonType(itemData.selected ? LegacyUIMenuButtonType.Selected : LegacyUIMenuButtonType.Normal);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		/// <summary>
		/// Only the first active row that reports the press is handled; the break ends the loop
		/// there.
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			for (int i = 0; i < scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = scrollArea.GetItem(i);
				if (!item.IsActive() || !item.GetPushedFlag(e)) {
					continue;
				}
				UIRideListItemData itemData = scrollArea.GetData(item.tag);
				// A tap on another row selects it and notifies. A tap on the already selected row
				// acts as its button, and when its type is None nothing happens, not even a sound.
				if (itemData != selectedItem) {
					SoundManager.PlaySE(1004);
					Select(itemData, true);
				} else if (itemData.buttonType != UIRideListItemData.ButtonType.None) {
					SoundManager.PlaySE(1004);
					if (pointerUpButtonCallback != null) {
						pointerUpButtonCallback(itemData, itemData.buttonType);
					}
				}
				break;
			}
		}

		public void SetSize(float width, float height)
		{
			animObject.SetSize(width, height);
			window.SetSize(width, height);
		}

		public Vector2 GetSize()
		{
			return animObject.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			animObject.SetPosition(x, y);
		}

		public bool IsActive()
		{
			return animObject.IsActive();
		}

		public bool IsAnimation()
		{
			return animObject.IsAnimation();
		}

		/// <summary>
		/// Turns input on or off for the list and the window buttons together.
		/// </summary>
		public void TotalizedEnableStatedChanged(bool b)
		{
			scrollArea.SetEnableControl(b);
			window.SetEnableControl(b);
		}

		//! 開き始めで操作を受け付け, 閉じ始めで止める.
		public void StartOpenAnimation()
		{
			animObject.StartOpenAnimation();
			TotalizedEnableStatedChanged(true);
		}

		public void StartCloseAnimation()
		{
			animObject.StartCloseAnimation();
			TotalizedEnableStatedChanged(false);
		}

		public void UpdateLoopAnimation(float t)
		{
			// Forwards the loop tick to the scroll area; the constructor registered this object
			// with SetLoopObject.
			scrollArea.UpdateLoopAnimation(t);
		}
	}
}
