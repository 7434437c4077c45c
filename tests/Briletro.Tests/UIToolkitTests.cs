/*
 * Tests the UI toolkit on the engine harness, and each test starts from a reset engine loop, fresh
 * sound setup, emptied canvases and a new UIManager, so no popup or lock carries over. Popups are
 * added through UIManager and placed on their canvas by its update. Clicks go through the
 * harness's Click and are seen only on later manager updates or engine frames. The table view,
 * legacy button and sort popup are driven the same way. The "Engine" xUnit collection keeps these
 * tests from running in parallel with other classes in that collection, since they share the loop
 * and the canvas singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Briletro.Tests.FieldHarness;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// The UI toolkit the screens stand on: popups through UIManager, the exclusive control they take,
	/// the table view's reuse of its items, and the canvas ids.
	[Collection("Engine")]
	public class UIToolkitTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this setup runs before every test.
		/// </summary>
		public UIToolkitTests()
		{
			EngineLoop.Reset();
			SoundManager.Initialize();
			UICanvasManager.getInstance().deleteAll();
			UIGlobal.uiManager = new UIManager();
		}

		[Fact]
		public void PopupShowsItsMessageAndAClickOnItsButtonGivesTheResult()
		{
			FieldMessageResource messages = new FieldMessageResource();
			// The two button labels come from the common message table, so the test checks one of
			// them by its text, not by its id.
			UIPopupWindow popup = UIPopupWindow.createNewPopupWindowWithNoYes("Title", "Save the game?", messages.commonMessage.GetMessage(103), messages.commonMessage.GetMessage(102));
			UIGlobal.uiManager.instantiateAndAdd(popup);
			// The update places the added popup under the POPUP canvas, where the next lines find
			// it by name.
			UIGlobal.uiManager.update();

			Transform root = UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP).canvasTransform.Find("UIPopupWindow");
			string[] texts = root.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
			Assert.Contains("Save the game?", texts);
			Assert.Contains("はい", texts);
			// -1 is the result while no button has been pressed.
			Assert.Equal(-1, popup.getResult());

			// PopupButton1 gives result 1, and the result is read only after two manager updates,
			// so the click is not expected to set it at once.
			Click(root.Find("PopupButton1").gameObject);
			UIGlobal.uiManager.update();
			UIGlobal.uiManager.update();
			Assert.Equal(1, popup.getResult());

			// Resuming clears the answer; a suspended popup is hidden.
			popup.setSuspendImmediately();
			Assert.False(root.gameObject.activeInHierarchy);
			popup.resume();
			Assert.Equal(-1, popup.getResult());
		}

		/// <summary>
		/// Records, in order, each totalized enable state the manager reports to its screen;
		/// screen-size calls are ignored.
		/// </summary>
		class Listener : UIControllableObserverListner
		{
			public List<bool> changes = new List<bool>();
			public void TotalizedEnableStatedChanged(bool enable) { changes.Add(enable); }
			public void CalledChangedScreenSize() {}
		}

		[Fact]
		public void OpenPopupLocksOtherScreensUntilItCloses()
		{
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(14);
			Listener screen = new Listener();
			// Wrapping the listener in an observer makes it a screen whose enable state the
			// manager totalizes.
			UIGlobal.uiManager.instantiateAndAdd(new UIControllableObserver(canvas, screen));

			UIPopupWindow popup = UIPopupWindow.createNewPopupWindowWithOK("", "Done", "OK");
			UIGlobal.uiManager.instantiateAndAdd(popup);
			// Adding the popup disables the screen once and turns exclusive control on; suspending
			// it re-enables the screen, so the list becomes false, true.
			Assert.Equal(new[] { false }, screen.changes);
			Assert.True(UIGlobal.uiManager.isExclusiveControl());

			popup.setSuspendImmediately();
			Assert.Equal(new[] { false, true }, screen.changes);
			Assert.False(UIGlobal.uiManager.isExclusiveControl());
		}

		/// <summary>
		/// Logs each (view item, data row) pair the table asks to redraw.
		/// </summary>
		class TableListener : LegacyUITableViewListener
		{
			public List<(int view, int data)> updates = new List<(int, int)>();
			public void UpdateItem(int viewIndex, int allIndex) { updates.Add((viewIndex, allIndex)); }
			public void OnPointerDown(PointerEventData e, int viewIndex) {}
			public void OnPointerUp(PointerEventData e, int viewIndex) {}
		}

		[Fact]
		public void TableViewReusesItsItemsAsItScrolls()
		{
			// Rows of 50 in a view of 100 show two rows at once, so three items leave one to
			// rotate while scrolling.
			LegacyUITableView table = new LegacyUICreator().CreateTableView().GetComponent<LegacyUITableView>();
			TableListener listener = new TableListener();
			table.SetTableViewListener(listener);
			table.SetItemSize(100f, 50f);
			table.SetSize(100f, 100f);
			var items = new List<LegacyUITableViewItemBase>();
			for (int i = 0; i < 3; i++) {
				var item = new LegacyUITableViewItemBase(table.GetContentRectTransform());
				items.Add(item);
				table.AddItem(item);
			}

			// Fewer rows than items: the spare item is hidden.
			table.Init(1, 2);
			Assert.False(items[2].gameObject.activeSelf);
			Assert.Equal(new Vector2(100f, 100f), table.GetContentSize());

			table.Init(1, 10);
			// Scroll y runs from 1 at the top to 0 at the end, as the scroll to the end below
			// shows.
			Assert.Equal(1f, table.GetScrollPosition().y);
			Assert.Equal(0, table.GetStartIndex());
			listener.updates.Clear();

			// 120 pixels down the first visible row is row 2, so rows 2..4 show, row k in item k % 3.
			table.SetScrollPosition(0f, 120f);
			Assert.Equal(2, table.GetStartIndex());
			// 120 / 50 = 2.4, so row 2 is first; after Init the items held rows 0, 1, 2, and item
			// 2 already holds row 2, so only items 0 and 1 are redrawn, with rows 3 and 4.
			Assert.Equal(new[] { (0, 3), (1, 4) }, listener.updates.OrderBy(u => u.view).ToArray());
			// Row 3 sits at 3 * -50 = -150.
			Assert.Equal(new Vector2(0f, -150f), items[0].rectTransform.anchoredPosition);

			// The scroll stops at the end of the content (10 rows of 50 in a view of 100).
			table.SetScrollPosition(0f, 10000f);
			Assert.Equal(0f, table.GetScrollPosition().y);
			// GetStartIndex gives the item holding the first visible row, not the row: the last
			// offset 500 - 100 = 400 puts row 8 first, in item 8 % 3 = 2.
			Assert.Equal(8 % 3, table.GetStartIndex());
		}

		[Fact]
		public void LegacyButtonIsPushedForOneFrameAfterAClickAndNotWhileDisabled()
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(new LegacyUICreator());
			button.SetParent(UICanvasManager.getInstance().getCanvas(14).canvasTransform);
			// The pushed flag is not set by the click itself; it turns on in the next frame and
			// off in the one after.
			Click(button.gameObject);
			Assert.False(button.GetPushedFlag());
			EngineLoop.Frame();
			Assert.True(button.GetPushedFlag());
			EngineLoop.Frame();
			Assert.False(button.GetPushedFlag());

			// The screen's own setting and the totalized state must both allow it.
			button.SetEnableControlReserve(false);
			button.SetEnableControl(true);
			Click(button.gameObject);
			EngineLoop.Frame();
			Assert.False(button.GetPushedFlag());
			// SetEnableControl(true) does not override a reserve of false: the click is ignored
			// and the control still reads as disabled.
			Assert.False(button.GetEnableControl());
		}

		[Fact]
		public void SortPopupKeepsTheChoiceOnDecisionAndRestoresItOnClose()
		{
			// Id 26 is the same canvas as CanvasType.POPUP.
			UICanvas canvas = UICanvasManager.getInstance().getCanvas(26);
			var popup = new LegacyUISortFilterPopup(SortFilterTypeCategory.Sort, canvas, new FieldMessageResource(), new LegacyUICreator());
			popup.InitSortFilter("Sort");
			popup.AddSortFilter(10, "Lv up");
			popup.AddSortFilter(20, "Lv down");
			popup.UpdateItemList();
			popup.StartOpenAnimation();
			// Ten frames let the open animation run; the first added choice, 10, starts selected.
			for (int i = 0; i < 10; i++) EngineLoop.Frame();
			Assert.Equal(10, popup.GetSelectedType());
			Transform window = canvas.canvasTransform.Find("SortPopup/PopupWindow");

			// Clicks the named child of the window, advances one frame so the click lands, then
			// updates the popup and returns the button it saw.
			LegacyUIPopupWindow.PushedButtonType Press(string path)
			{
				Click(window.Find(path).gameObject);
				EngineLoop.Frame();
				popup.Update();
				return popup.GetPushedButtonType();
			}

			// Picking an item presses no button; Decision then keeps choice 20.
			Assert.Equal(LegacyUIPopupWindow.PushedButtonType.None, Press("Item1"));
			Assert.Equal(LegacyUIPopupWindow.PushedButtonType.Decision, Press("Button0"));
			Assert.Equal(20, popup.GetSelectedType());

			Press("Item0");
			Assert.Equal(10, popup.GetSelectedType());
			// Item0 changes the selection at once, but Cancel through CloseButton restores the
			// last decided choice, 20.
			Assert.Equal(LegacyUIPopupWindow.PushedButtonType.Cancel, Press("CloseButton"));
			Assert.Equal(20, popup.GetSelectedType());
		}

		[Fact]
		public void CanvasIdsOfEveryCallerNameOneCanvas()
		{
			UICanvasManager manager = UICanvasManager.getInstance();
			UICanvas popup = manager.getCanvas(26);
			// Several canvas types resolve to the one canvas with id 26, while ITEM_LIST has its
			// own.
			Assert.Same(popup, manager.getCanvas(UICanvasManager.CanvasType.POPUP));
			Assert.Same(popup, manager.getCanvas(UICanvasManager.CanvasType.UIFIELDMENUPOPUP));
			Assert.Same(popup, manager.getCanvas(UICanvasManager.CanvasType.CommonMessage));
			Assert.NotSame(popup, manager.getCanvas(UICanvasManager.CanvasType.ITEM_LIST));
			// Canvases draw in id order.
			Assert.True(popup.getOrderInLayer() > manager.getCanvas(UICanvasManager.CanvasType.RecoverResponse).getOrderInLayer());
		}
	}
}
