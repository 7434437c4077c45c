/*
 * Builds a text field and a send button under the given RectTransform, then polls them in Update
 * each frame. A press on the field opens the device keyboard with the current text. While the
 * keyboard is open, its text is copied into _text, clipped to the edit length, and drawn clipped
 * to the display length. Done or the send button submits. Status changes go to OnChangeStatus when
 * it is set; otherwise they are stored through SetStatus. Update does nothing until Initialize has
 * run, and Release and OnDestroy close any open keyboard.
 */
using System;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The chat's input bar: a text field that opens the device keyboard when touched and a send
	/// button. Done on the keyboard or the send button hands the text to OnAddTextAct and clears
	/// the field; an empty (or blank) text is not sent.
	/// </summary>
	public class LegacyUIChatInputBar : MonoBehaviour
	{
		/// <summary>
		/// The field and the send button share one height and sit side by side around the bar's
		/// centre. The field is centred at -60 and 360 wide, so it spans -240..120. The button is
		/// centred at 180 and 120 wide, so it spans 120..240.
		/// </summary>
		private const float BAR_HEIGHT = 64f;
		private const float FIELD_WIDTH = 360f;
		private const float SEND_WIDTH = 120f;

		public Action<string> OnAddTextAct;
		public Action<UILogWindowController.ChangingChatStatus> OnChangeStatus;

		//! 発言範囲ボタンを出すか (この入力欄には範囲ボタンが無い).
		public bool EnableChatRangeButton { get; set; }
		//! エモーションボタンを出すか (この入力欄にはエモーションボタンが無い).
		public bool EnaleChatEmotionButton { get; set; }

		private RectTransform _rectTransform;
		private LegacyUIRawImageButton _inputField;
		private LegacyUIRawImageButton _sendButton;
		private Message _fieldMessage;
		private UILogWindowController.ChangingChatStatus _status;
		private TouchScreenKeyboard _keyboard;
		private string _text = string.Empty;
		/// <summary>
		/// int.MaxValue means no clipping until SetEditLength or SetDisplayLength is called.
		/// </summary>
		private int _editLength = int.MaxValue;
		private int _displayLength = int.MaxValue;

		//! キーボードが隠している高さ (出ていなければ0).
		public float KeyboardHeight
		{
			get { return _keyboard != null ? TouchScreenKeyboard.area.height : 0f; }
		}

		public void Initialize(UICanvas uiCanvas, Message fieldMessage, RectTransform rectTransform)
		{
			_rectTransform = rectTransform;
			_fieldMessage = fieldMessage;
			UnityEngine.Object uiResource = UIResource.getResource(UIPreset.GetCommonTexture());

			_inputField = new LegacyUIRawImageButton(LegacyUIRawImage.ImageType.NinePatch, null);
			_inputField.gameObject.name = "InputField";
			_inputField.SetParent(rectTransform);
			_inputField.SetAnchor(RectTransformAnchor.Center);
			_inputField.baseImage.SetImage(uiResource);
			_inputField.SetSizeAndColliderSize(FIELD_WIDTH, BAR_HEIGHT);
			_inputField.SetPosition(-SEND_WIDTH / 2f, 0f);
			_inputField.SetFontSize(24);
			_inputField.SetTextAlignment(TextAnchor.MiddleLeft);

			_sendButton = new LegacyUIRawImageButton(LegacyUIRawImage.ImageType.NinePatch, null);
			_sendButton.gameObject.name = "SendButton";
			_sendButton.SetParent(rectTransform);
			_sendButton.SetAnchor(RectTransformAnchor.Center);
			_sendButton.baseImage.SetImage(uiResource);
			_sendButton.baseImage.SetUVPixel(584, 400, 56, 48);
			_sendButton.baseImage.SetNinePatchBorder(24.0f, 0.0f, 24.0f, 0.0f);
			_sendButton.SetSizeAndColliderSize(SEND_WIDTH, BAR_HEIGHT);
			_sendButton.SetPosition(FIELD_WIDTH / 2f, 0f);
			_sendButton.SetFontSize(28);
			_sendButton.SetText("送信");

			// ShowText returns while _inputField is null, so SetDisplayLength called before
			// Initialize only stores the length; this call draws it.
			ShowText();
		}

		public void SetEditLength(int length)
		{
			_editLength = length;
		}

		public void SetDisplayLength(int length)
		{
			_displayLength = length;
			ShowText();
		}

		public void SetStatus(UILogWindowController.ChangingChatStatus status)
		{
			_status = status;
		}

		public UILogWindowController.ChangingChatStatus GetStatus()
		{
			return _status;
		}

		public void SetAnchoredPosition(Vector2 position)
		{
			_rectTransform.anchoredPosition = position;
		}

		public void ClearText()
		{
			_text = string.Empty;
			ShowText();
		}

		//! 開いているキーボードを閉じる.
		public void Release()
		{
			CloseKeyboard();
		}

		void Update()
		{
			if (_inputField == null)
			{
				return;
			}
			if (_keyboard != null)
			{
				// The text is copied every frame so the field follows the typing. SetText keeps
				// only the first _editLength characters, for example 10 of 12 typed.
				SetText(_keyboard.text);
				switch (_keyboard.status)
				{
				case TouchScreenKeyboard.Status.Done:
					// Closing drops the keyboard reference, so the field that Submit clears is not
					// filled again from keyboard.text on later frames.
					CloseKeyboard();
					Submit();
					// Returning skips the send-button check in the same frame.
					return;
				case TouchScreenKeyboard.Status.Canceled:
				// The typed text stays in the field, and nothing is sent.
				case TouchScreenKeyboard.Status.LostFocus:
					CloseKeyboard();
					return;
				}
			}
			else if (_inputField.GetPushedFlag())
			{
				// The keyboard opens with the current text, so editing resumes where it stopped.
				_keyboard = TouchScreenKeyboard.Open(_text);
				ChangeStatus(UILogWindowController.ChangingChatStatus.ShowingKeyboard);
			}
			// The send button is checked whether or not the keyboard is open.
			if (_sendButton.GetPushedFlag())
			{
				CloseKeyboard();
				Submit();
			}
		}

		void OnDestroy()
		{
			CloseKeyboard();
		}

		private void Submit()
		{
			string text = _text;
			// Only the blank check trims; the text is sent untrimmed, so "  hi " goes out as is.
			if (text.Trim().Length == 0)
			{
				return;
			}
			// The field is already empty when OnAddTextAct runs.
			ClearText();
			if (OnAddTextAct != null)
			{
				OnAddTextAct(text);
			}
		}

		private void SetText(string text)
		{
			_text = (text.Length > _editLength) ? text.Substring(0, _editLength) : text;
			ShowText();
		}

		private void ShowText()
		{
			if (_inputField == null)
			{
				return;
			}
			// With a display length of 5, "abcdefg" is shown as "abcde…", while _text keeps all
			// seven characters.
			_inputField.SetText((_text.Length > _displayLength) ? _text.Substring(0, _displayLength) + "…" : _text);
		}

		private void CloseKeyboard()
		{
			if (_keyboard == null)
			{
				return;
			}
			// Setting active to false hides the keyboard before the reference is dropped.
			_keyboard.active = false;
			_keyboard = null;
			ChangeStatus(UILogWindowController.ChangingChatStatus.ShowingKeyboard);
		}

		private void ChangeStatus(UILogWindowController.ChangingChatStatus status)
		{
			// With a listener set, _status changes only if the listener calls SetStatus.
			if (OnChangeStatus != null)
			{
				OnChangeStatus(status);
			}
			else
			{
				SetStatus(status);
			}
		}
	}
}
