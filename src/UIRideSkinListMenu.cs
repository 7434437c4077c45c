/*
 * Follows the same per-frame pattern as the ride list: Update handles scroll input and the back
 * button, InitList loads rows, and SelectItemDefault or SetSelectedItem marks one. Eight reused
 * row objects are rebound by UpdateItem, which stores each row's data index in its tag for
 * RefreshItems and OnPointerUp. Select keeps selectedItem and the items' selected flags in step,
 * and every callback may be left unset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 外見一覧: the look list of one ride in the ride menu (UIRideMenu), shown in place of the
	/// ride list, with a back button. Each row shows the look's name and what its button does
	/// (UIRideSkinListItemData.ButtonType). Tapping a row selects it (pointerUpSelectedCallback);
	/// tapping the selected row presses its button (pointerUpButtonCallback), when it has one.
	/// </summary>
	public class UIRideSkinListMenu : IUIAnimationLoop, LegacyUITableViewListener
	{
		/// <summary>
		/// Max is the number of window buttons, so only Back is created and checked.
		/// </summary>
		public enum WindowButtonIndex
		{
			Back,
			Max,
		}

		public delegate void OnPointerUpSelectedCallback(UIRideSkinListItemData itemData);
		public delegate void OnPointerUpButtonCallback(UIRideSkinListItemData itemData, UIRideSkinListItemData.ButtonType buttonType);
		public delegate void OnPointerUpWindowButtonCallback(WindowButtonIndex buttonIndex);

		public const int Width = 552;
		public const int Height = 636;
		private const int ScrollAreaWidth = 512;
		private const int ScrollAreaHeight = 512;
		private const int ItemHeight = 80;
		/// <summary>
		/// Eight rows cover a 512-high area of 80-high rows, with 6.4 visible at once, so the
		/// reused rows cover the view while it scrolls.
		/// </summary>
		private const int ScrollItemNum = 8;

		public OnPointerUpSelectedCallback pointerUpSelectedCallback;
		public OnPointerUpButtonCallback pointerUpButtonCallback;
		public OnPointerUpWindowButtonCallback pointerUpWindowButtonCallback;

		private RideMenuContext context;
		private LegacyUIAnimationObjectNew animObject;
		private LegacyUIMenuWindow window;
		private LegacyUIListBase<UIRideSkinListItemData, LegacyUIMenuButton> scrollArea;
		private UIRideSkinListItemData selectedItem;

		public UIRideSkinListMenu(UICanvas uiCanvas, RideMenuContext inContext, LegacyUICreator uiCreator)
		{
			context = inContext;
			Message message = context.messageResource.rideMessage;

			animObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "RideSkinList");
			animObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.SlideInFromLeft);
			animObject.SetAnchor(RectTransformAnchor.MiddleLeft);
			animObject.SetActive(false);
			animObject.SetLoopObject(this);
			RectTransform parentTransform = animObject.GetTransform();

			window = new LegacyUIMenuWindow(parentTransform, uiCreator);
			window.SetTitle(message.GetMessage(743));
			window.CreateButtons((int)WindowButtonIndex.Max);
			window.SetButton((int)WindowButtonIndex.Back, LegacyUIMenuWindow.ButtonType.Cancel, message.GetMessage(744));
			window.SetButtonSize((int)WindowButtonIndex.Back, 174f);
			window.SetButtonPosition((int)WindowButtonIndex.Back, 157f);

			scrollArea = new LegacyUIListBase<UIRideSkinListItemData, LegacyUIMenuButton>(parentTransform, "ScrollArea");
			scrollArea.CreateScrollAreaObject(LegacyUIScrollbar.ScrollDirection.Vertical, ScrollAreaWidth, ItemHeight, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			scrollArea.updateItemCallBack = UpdateItem;
			scrollArea.SetReuse(true);
			// Rows come from UIRideListMenu's shared builder: the first row is built and the rest
			// are cloned from it.
			UIRideListMenu.CreateRows(scrollArea, uiCanvas, uiCreator, ScrollItemNum, ScrollAreaWidth, ItemHeight);

			SetSize(Width, Height);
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
			scrollArea.Update();
			for (int i = 0; i < (int)WindowButtonIndex.Max; ++i) {
				// With one button the loop checks only Back. The callback is optional, and the
				// method returns once Back is seen as pushed.
				if (window.GetButton(i).GetPushedFlag()) {
					if (pointerUpWindowButtonCallback != null) {
						pointerUpWindowButtonCallback((WindowButtonIndex)i);
					}
					return;
				}
			}
		}

		//! 一覧を入れ替える. 選択は残さない.
		public void InitList(List<UIRideSkinListItemData> dataList)
		{
			// Forgetting the old selection keeps Select from later unmarking an item that is no
			// longer listed, and each item's flag is cleared so no row starts highlighted.
			selectedItem = null;
			scrollArea.ClearData();
			for (int i = 0; i < dataList.Count; ++i) {
				dataList[i].selected = false;
				scrollArea.AddData(dataList[i]);
			}
			scrollArea.InitList();
		}

		//! 使用中の外見を選んで伝える (無ければ先頭, 空なら null).
		public void SelectItemDefault()
		{
			// Starts from the first row, then takes the first row marked Now, which
			// UIRideSkinDataList gives to the worn look. With no Now row the first row is kept,
			// and an empty list passes null.
			UIRideSkinListItemData itemData = scrollArea.GetDataCount() > 0 ? scrollArea.GetData(0) : null;
			for (int i = 0; i < scrollArea.GetDataCount(); ++i) {
				if (scrollArea.GetData(i).buttonType == UIRideSkinListItemData.ButtonType.Now) {
					itemData = scrollArea.GetData(i);
					break;
				}
			}
			Select(itemData, true);
		}

		//! 作り直した一覧で選択だけを戻す (伝えない).
		public void SetSelectedItem(int rideLookId)
		{
			// If the look id is no longer listed, nothing stays selected.
			Select(Find(rideLookId), false);
		}

		public void SetPrevScrollPosition()
		{
			scrollArea.SetPrevScrollPosition();
		}

		private UIRideSkinListItemData Find(int rideLookId)
		{
			for (int i = 0; i < scrollArea.GetDataCount(); ++i) {
				// Linear search by look id; the first match is returned.
				if (scrollArea.GetData(i).rideLookData.id == rideLookId) {
					return scrollArea.GetData(i);
				}
			}
			return null;
		}

		private void Select(UIRideSkinListItemData itemData, bool notify)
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
			UIRideSkinListItemData itemData = scrollArea.GetData(allIndex);
			// The tag records which data item this reused row now shows; RefreshItems and
			// OnPointerUp rely on it.
			item.tag = allIndex;
			Message message = context.messageResource.rideMessage;
			string text = itemData.rideLookData.name;
			if (itemData.buttonType != UIRideSkinListItemData.ButtonType.None) {
				// The label is message 760 plus the enum value: Now, Change and Open are declared
				// 1 to 3 after None, so they read 761, 762 and 763.
				text += " " + message.GetMessage(760 + (int)itemData.buttonType);
			}
			item.SetText(text);
			item.SetButtonType(itemData.selected ? LegacyUIMenuButtonType.Selected : LegacyUIMenuButtonType.Normal);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
			for (int i = 0; i < scrollArea.GetItemCount(); ++i) {
				LegacyUIMenuButton item = scrollArea.GetItem(i);
				if (!item.IsActive() || !item.GetPushedFlag(e)) {
					continue;
				}
				UIRideSkinListItemData itemData = scrollArea.GetData(item.tag);
				// A tap on another row selects it and notifies. A tap on the selected row acts as
				// its button, and with type None nothing happens, not even a sound.
				if (itemData != selectedItem) {
					SoundManager.PlaySE(1004);
					Select(itemData, true);
				} else if (itemData.buttonType != UIRideSkinListItemData.ButtonType.None) {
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

		public void TotalizedEnableStatedChanged(bool b)
		{
			// Turns input on or off for the list and the back button together.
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
