/*
 * A popup built under one root RectTransform that fills its canvas: a dimming back image, a
 * nine-patch window, a title, a message and a grid of buttons wrapped into rows. Title, text and
 * commands can be set before or after createObjects. Before creation they are only stored and are
 * built then; after it, the matching parts are updated and locateObjects recomputes the layout
 * from the message's line count and the number of buttons. updateNormal records the list index of
 * the first pushed button and plays its sound. Instantiating or resuming resets the result and
 * takes exclusive control of the UI manager, and suspending or destroying releases it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 題名, 文と, 下に並ぶボタン(コマンド)を持つポップアップ. 開いている間は他のUIを止める(排他制御).
	/// 押されたボタンの番号がgetResultに残る(押されるまでと, 戻した後は-1).
	/// </summary>
	public partial class UIPopupWindow : UIControllable
	{
		public enum POPUPWINDOW_TYPE
		{
			NORMAL,
			//! 文が長い時にスクロールするもの.
			SCROLLABLE_MESSAGE_AND_BUTTON,
			//! 利用規約の確認.
			TITLE_TERM,
		}

		/// <summary>
		/// 一つのボタン. buttonTagは呼び出し側が付けた番号.
		/// </summary>
		public class Command
		{
			/// <summary>
			/// Stored only; updateNormal reports a button's position in the list, not this tag. In
			/// the factories shown, the two are the same.
			/// </summary>
			public int buttonTag;
			public string text;
			public Color color;
			/// <summary>
			/// SE_NONE means no sound is played on push.
			/// </summary>
			public int se;
			public UIWrapImage image;
			public UIWrapText label;
			public UIWrapButton button;
		}

		private const int WINDOW_WIDTH = 640;
		private const int TITLE_HEIGHT = 72;
		private const int LINE_HEIGHT = 32;
		private const int BUTTON_WIDTH = 240;
		private const int BUTTON_HEIGHT = 72;
		private const int BUTTON_MARGIN = 24;
		private const int DEFAULT_BUFFER_LINE_MAX = 16;
		private const int SE_NONE = -1;

		private POPUPWINDOW_TYPE popupType;
		//! 部品をまとめるGameObject(キャンバスいっぱい).
		private RectTransform rootTransform;
		private UIWrapImage uiImageBack;
		private UIWrapImage uiImageWindow;
		private UIWrapText uiTextTitle;
		private UIWrapText uiTextMessage;
		private List<Command> commands = new List<Command>();
		private string title = string.Empty;
		private string message = string.Empty;
		private bool enableAlertBack;
		/// <summary>
		/// How many buttons share a row before the next row starts; the default two puts a No/Yes
		/// pair side by side.
		/// </summary>
		private int columnMax = 2;
		private int bufferLineMax = DEFAULT_BUFFER_LINE_MAX;
		/// <summary>
		/// -1 until a button is pushed; reset to -1 on each instantiate or resume.
		/// </summary>
		private int result = -1;
		/// <summary>
		/// Set at the end of createObjects; until then, adds and layout only store data.
		/// </summary>
		private bool objectsCreated;

		public UIPopupWindow(UICanvas _uiCanvas, POPUPWINDOW_TYPE type) : base(_uiCanvas)
		{
			popupType = type;
			setOpenCloseAnimation(OPEN_CLOSE_ANIMATION.NONE);
		}

		private static UICanvas getDefaultCanvas()
		{
			return UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.POPUP);
		}

		public static UIPopupWindow createNewPopupWindow(POPUPWINDOW_TYPE type)
		{
			return createNewPopupWindow(getDefaultCanvas(), type);
		}

		public static UIPopupWindow createNewPopupWindow(UICanvas canvas, POPUPWINDOW_TYPE type)
		{
			return new UIPopupWindow(canvas, type);
		}

		//! OKのボタン一つ(結果0).
		public static UIPopupWindow createNewPopupWindowWithOK(string title, string message, string ok)
		{
			return createNewPopupWindowWithOK(getDefaultCanvas(), title, message, ok);
		}

		public static UIPopupWindow createNewPopupWindowWithOK(UICanvas canvas, string title, string message, string ok)
		{
			UIPopupWindow popup = new UIPopupWindow(canvas, POPUPWINDOW_TYPE.NORMAL);
			popup.setTitle(title);
			popup.setText(message);
			// The single OK button is index 0, the value UIPopupSelect.OK names.
			popup.addCommandWithSE(ok, UIGlobal.BUTTON_YES_COLOR, 0, 1004);
			return popup;
		}

		//! いいえ(結果0)・はい(結果1)の二つのボタン.
		public static UIPopupWindow createNewPopupWindowWithNoYes(string title, string message, string no, string yes)
		{
			return createNewPopupWindowWithNoYes(getDefaultCanvas(), title, message, no, yes);
		}

		public static UIPopupWindow createNewPopupWindowWithNoYes(UICanvas canvas, string title, string message, string no, string yes)
		{
			UIPopupWindow popup = new UIPopupWindow(canvas, POPUPWINDOW_TYPE.NORMAL);
			popup.setTitle(title);
			popup.setText(message);
			// No is added first, so it sits on the left as index 0 and Yes follows as index 1.
			popup.addCommandWithSE(no, UIGlobal.BUTTON_NO_COLOR, 0, 1001);
			popup.addCommandWithSE(yes, UIGlobal.BUTTON_YES_COLOR, 1, 1004);
			return popup;
		}

		public void setTitle(string _title)
		{
			title = _title;
			// Before creation the title is only stored, and createObjects applies it.
			if (uiTextTitle != null) {
				uiTextTitle.setText(title);
				locateObjects();
			}
		}

		public void setText(string text)
		{
			message = limitLines(text);
			if (uiTextMessage != null) {
				uiTextMessage.setText(message);
				locateObjects();
			}
		}

		//! 文と, その後ろに続く文(段落を空けて並べる).
		public void setText(string text, string text2)
		{
			// The two texts are separated by one blank line; line limiting applies to the joined
			// text.
			setText(text + "\n\n" + text2);
		}

		//! 文の行の上限(越えた行は捨てる).
		public void setBufferLineMax(int max)
		{
			// Only later setText calls are cut to the new limit; the message already stored is not
			// cut again.
			bufferLineMax = max;
		}

		private string limitLines(string text)
		{
			if (text == null) {
				return string.Empty;
			}
			// Splits on '\n' only. A 20-line text with the default limit of 16 keeps its first 16
			// lines.
			string[] lines = text.Split('\n');
			if (lines.Length <= bufferLineMax) {
				return text;
			}
			return string.Join("\n", lines, 0, bufferLineMax);
		}

		//! 後ろを暗くして画面全体を覆う.
		public void setEnableAlertBack(bool enable)
		{
			enableAlertBack = enable;
			if (uiImageBack != null) {
				// The back is shown only while the popup itself is not suspended.
				if (enable && getSuspendFlag() == false) {
					uiImageBack.resume();
				} else {
					uiImageBack.setSuspendImmediately();
				}
			}
		}

		//! 一行に並べるボタンの数.
		public void setColumnMax(int max)
		{
			// Kept at least 1 so that the row count and column math in locateObjects never divide
			// by zero.
			columnMax = Mathf.Max(max, 1);
			locateObjects();
		}

		public void addCommand(string text, int tag)
		{
			// No sound and a dark button colour, with the caller's tag.
			addCommandWithSE(text, UIGlobal.IMAGE_COLOR_BLACK_2, tag, SE_NONE);
		}

		//! ボタンを足す. 番号(buttonTag)はボタンの並びの番号.
		public void addCommandWithSE(string text, Color color, int se)
		{
			addCommandWithSE(text, color, commands.Count, se);
		}

		public void addCommandWithSE(string text, Color color, int tag, int se)
		{
			Command command = new Command();
			command.buttonTag = tag;
			command.text = text;
			command.color = color;
			command.se = se;
			commands.Add(command);
			// After creation, the new button's parts are built and the layout is redone here.
			// Before creation, createObjects builds them.
			if (objectsCreated) {
				createCommandObjects(command, commands.Count - 1);
				locateObjects();
			}
		}

		public Command getButton(int index)
		{
			// Throws for an index outside the list; the button's image, label and hit area are
			// null until createObjects has run.
			return commands[index];
		}

		public int getCommandMax()
		{
			return commands.Count;
		}

		//! 押されたボタンの番号. 押されていなければ-1.
		public int getResult()
		{
			return result;
		}

		//! 画面の中央に置く.
		public void setDefaultPosition()
		{
			setPosition(UIGlobal.uiScreen.getCenterX(), UIGlobal.uiScreen.getCenterY());
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			locateObjects();
		}

		protected override void createObjects()
		{
			GameObject root = new GameObject("UIPopupWindow");
			rootTransform = root.AddComponent<RectTransform>();
			// Full-stretch anchors with a zero size delta make the root cover the whole canvas.
			rootTransform.SetParent(uiCanvas.canvasTransform, false);
			rootTransform.anchorMin = Vector2.zero;
			rootTransform.anchorMax = Vector2.one;
			rootTransform.sizeDelta = Vector2.zero;

			uiImageBack = new UIWrapImage(uiCanvas);
			uiImageBack.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(uiImageBack);
			// An 8 by 8 pixel region of the common texture at half alpha, stretched across the
			// screen by locateObjects.
			uiImageBack.setImage(UIResource.getResource(UIPreset.GetCommonTexture()));
			uiImageBack.setUVPixel(0, 0, 8, 8);
			uiImageBack.setAlphaColor(0.5f);
			if (enableAlertBack == false) {
				uiImageBack.setSuspendImmediately();
			}

			uiImageWindow = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			uiImageWindow.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(uiImageWindow);
			uiImageWindow.setImage(UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA));
			uiImageWindow.setUVPixel(0, 0, 56, 56);
			uiImageWindow.setNinePatchBorder(27, 27, 27, 27);

			uiTextTitle = new UIWrapText(uiCanvas);
			uiTextTitle.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(uiTextTitle);
			uiTextTitle.setFontSize(28);
			uiTextTitle.setText(title);

			uiTextMessage = new UIWrapText(uiCanvas);
			uiTextMessage.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(uiTextMessage);
			uiTextMessage.setFontSize(24);
			uiTextMessage.setText(message);

			for (int i = 0; i < commands.Count; i++) {
				createCommandObjects(commands[i], i);
			}
			objectsCreated = true;
			// (0, 0) is taken to mean not yet placed, so the window is centred; a popup placed at
			// exactly (0, 0) is also centred.
			if (x == 0 && y == 0) {
				setDefaultPosition();
			} else {
				locateObjects();
			}
		}

		private void createCommandObjects(Command command, int index)
		{
			command.image = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			command.image.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(command.image);
			command.image.setImage(UIResource.getResource(UIResource.NUM.TITLE_ILLUST_ALPHA));
			command.image.setUVPixel(0, 0, 56, 56);
			command.image.setNinePatchBorder(27, 27, 27, 27);
			command.label = new UIWrapText(uiCanvas);
			command.label.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(command.label);
			command.label.setFontSize(24);
			command.label.setText(command.text);
			command.button = new UIWrapButton(uiCanvas);
			command.button.setName("PopupButton" + index);
			command.button.setParentTransform(rootTransform);
			addOptionalUIAndInstantiate(command.button);
			// A button added while the popup is suspended starts suspended as well.
			if (getSuspendFlag()) {
				command.image.setSuspendImmediately();
				command.label.setSuspendImmediately();
				command.button.setSuspendImmediately();
			}
		}

		protected override void showObjects(bool visible)
		{
			// Toggling the root shows or hides every part at once.
			rootTransform.gameObject.SetActive(visible);
		}

		protected override void destroyObjects()
		{
			// Destroying the root also removes every part parented under it.
			Object.Destroy(rootTransform.gameObject);
		}

		//! 窓の大きさを文の行数とボタンの数から決めて, 部品を並べる.
		private void locateObjects()
		{
			if (objectsCreated == false) {
				return;
			}
			// An empty message still reserves one line. For example, 3 lines and 3 buttons with
			// columnMax 2 give 2 rows, a message height of 96 and a window height of 72 + 96 + 24
			// + 2 × 96 + 24 = 408.
			int lines = message.Length == 0 ? 0 : message.Split('\n').Length;
			int rows = (commands.Count + columnMax - 1) / columnMax;
			int messageHeight = Mathf.Max(lines, 1) * LINE_HEIGHT;
			int windowHeight = TITLE_HEIGHT + messageHeight + BUTTON_MARGIN + rows * (BUTTON_HEIGHT + BUTTON_MARGIN) + BUTTON_MARGIN;
			// The window's edge on the title side; the title, message and buttons are placed from
			// it in that order.
			int top = y - windowHeight / 2;

			uiImageBack.setSize(UIGlobal.uiScreen.getWidthPlus(), UIGlobal.uiScreen.getHeightPlus());
			uiImageBack.setPosition(UIGlobal.uiScreen.getCenterX(), UIGlobal.uiScreen.getCenterY());
			uiImageWindow.setSize(WINDOW_WIDTH, windowHeight);
			uiImageWindow.setPosition(x, y);
			uiTextTitle.setSize(WINDOW_WIDTH - BUTTON_MARGIN * 2, TITLE_HEIGHT);
			uiTextTitle.setPosition(x, top + TITLE_HEIGHT / 2);
			uiTextMessage.setSize(WINDOW_WIDTH - BUTTON_MARGIN * 2, messageHeight);
			uiTextMessage.setPosition(x, top + TITLE_HEIGHT + messageHeight / 2);

			int buttonTop = top + TITLE_HEIGHT + messageHeight + BUTTON_MARGIN;
			for (int i = 0; i < commands.Count; i++) {
				int row = i / columnMax;
				int column = i % columnMax;
				// The last row may hold fewer buttons and is centred on its own. With 3 buttons in
				// 2 columns, row 0 is 504 wide with centres at x - 132 and x + 132, and row 1's
				// single button sits at x.
				int inRow = Mathf.Min(columnMax, commands.Count - row * columnMax);
				int rowWidth = inRow * BUTTON_WIDTH + (inRow - 1) * BUTTON_MARGIN;
				int bx = x - rowWidth / 2 + column * (BUTTON_WIDTH + BUTTON_MARGIN) + BUTTON_WIDTH / 2;
				int by = buttonTop + row * (BUTTON_HEIGHT + BUTTON_MARGIN) + BUTTON_HEIGHT / 2;
				Command command = commands[i];
				command.image.setSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				command.image.setPosition(bx, by);
				command.label.setPosition(bx, by);
				command.label.setSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				command.button.setSize(BUTTON_WIDTH, BUTTON_HEIGHT);
				command.button.setPosition(bx, by);
			}
		}

		//! 押されたボタンを結果にする(一度押されたら, 戻すまでそのまま).
		protected override void updateNormal()
		{
			// Once a result is set, further pushes are ignored until afterInstantiateOrResume
			// resets it. Pushes are also ignored while control is disabled.
			if (result != -1 || getEnableControl() == false) {
				return;
			}
			for (int i = 0; i < commands.Count; i++) {
				if (commands[i].button.getPushedFlag()) {
					// The first pushed button in list order wins.
					result = i;
					if (commands[i].se != SE_NONE) {
						SoundManager.PlaySE(commands[i].se);
					}
					break;
				}
			}
		}

		protected override void afterInstantiateOrResume(bool instantiate)
		{
			// Resets the answer so a reopened popup waits for a new push, and re-suspends the back
			// if dimming is off, before taking exclusive control.
			result = -1;
			if (enableAlertBack == false) {
				uiImageBack.setSuspendImmediately();
			}
			base.afterInstantiateOrResume(instantiate);
			UIGlobal.uiManager.setExclusiveControl(this);
		}

		protected override void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
			base.afterCalledSetSuspendOrSetDestroy(suspend);
			// Exclusive control is released on suspend as well as on destroy, so other UI works
			// again while the popup is hidden.
			UIGlobal.uiManager.releaseExclusiveControl(this);
		}
	}

	// status: the input popups of the status menu (profile text, a number).
	public partial class UIPopupWindow
	{
		/// <summary>
		/// Each is null unless the popup came from the matching factory. setInputedNumberLimit and
		/// setInputedNumber use _inputNumber directly, so they need a popup made by
		/// createNewPopupWindowForInputNumber.
		/// </summary>
		private UIInputText _inputText;
		private UIInputNumber _inputNumber;

		//! 文字入力: キャンセル(結果0)・決定(結果1) with a text field.
		public static UIPopupWindow createNewPopupWindowWithForInputText(string title, string message, string decide, string cancel)
		{
			return createNewPopupWindowWithForInputText(getDefaultCanvas(), title, message, decide, cancel);
		}

		public static UIPopupWindow createNewPopupWindowWithForInputText(UICanvas canvas, string title, string message, string decide, string cancel)
		{
			// Cancel is passed as the No button (result 0) and decide as the Yes button (result
			// 1).
			UIPopupWindow popup = createNewPopupWindowWithNoYes(canvas, title, message, cancel, decide);
			popup._inputText = new UIInputText();
			return popup;
		}

		//! 数の入力: キャンセル(結果0)・決定(結果1) with a number field.
		public static UIPopupWindow createNewPopupWindowForInputNumber(UICanvas canvas, string title, string message, string decide, string cancel)
		{
			UIPopupWindow popup = createNewPopupWindowWithNoYes(canvas, title, message, cancel, decide);
			popup._inputNumber = new UIInputNumber();
			return popup;
		}

		public UIInputText getUIInputText()
		{
			return _inputText;
		}

		//! -1: 未回答, 0: キャンセル, 1: 決定.
		public int getInputTextResult()
		{
			// The same value as getResult, because cancel and decide are the buttons at indices 0
			// and 1.
			return getResult();
		}

		public UIInputNumber getUIInputNumber()
		{
			return _inputNumber;
		}

		public void setInputedNumberLimit(int min, int max)
		{
			_inputNumber.setLimit(min, max);
		}

		public void setInputedNumber(int number)
		{
			_inputNumber.setNumber(number);
		}
	}
}
