/*
 * Builds a translucent popup window with a centred title, a divider line under it, a close button
 * at the top right and any number of buttons along the bottom. CreateButtons replaces the bottom
 * buttons, and CreateYesNo is a preset of two of them. Callers poll GetPushedFlagCloseButton and
 * GetPushedExtensionButtonType, which count only active buttons. SetEnableControl switches the
 * close button and the bottom buttons together.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 題名, 区切り線, 閉じるボタンと, 下に並ぶボタン(拡張ボタン)を持つ窓.
	/// GetPushedExtensionButtonTypeは押された拡張ボタンの番号(無ければ-1).
	/// </summary>
	public class LegacyUIPopupWindow
	{
		public enum PushedButtonType
		{
			None,
			//! 決定のボタン.
			Decision,
			//! 閉じるボタン.
			Cancel,
		}

		private LegacyUICreator uiCreator;
		private LegacyUIRawImage windowImage;
		private LegacyUIRawImage lineImage;
		private CustomText titleText;
		private LegacyUIRawImageButton closeButton;
		private List<LegacyUIRawImageButton> buttons = new List<LegacyUIRawImageButton>();

		public LegacyUIPopupWindow(Transform parent, LegacyUICreator creator)
		{
			// When no creator is given, the window builds its own.
			uiCreator = creator != null ? creator : new LegacyUICreator();
			Object resource = UIResource.getResource(UIPreset.GetCommonTexture());
			windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			windowImage.GetRectTransform().gameObject.name = "PopupWindow";
			windowImage.SetParent(parent);
			windowImage.SetImage(resource);
			windowImage.SetUVPixel(0, 0, 56, 56);
			windowImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			windowImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			windowImage.SetAlphaColor(0.85f);

			titleText = uiCreator.CreateText();
			titleText.gameObject.name = "Title";
			titleText.transform.SetParent(windowImage.GetRectTransform(), false);
			titleText.rectTransform.SetAnchor(RectTransformAnchor.Top);
			titleText.alignment = TextAnchor.MiddleCenter;
			titleText.SetFontSize(26);
			titleText.rectTransform.sizeDelta = new Vector2(480f, 40f);
			// The title is centred horizontally, 36 pixels below the top edge.
			titleText.SetPosition(0f, -36f);

			lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			lineImage.SetParent(windowImage.GetRectTransform());
			lineImage.SetAnchor(RectTransformAnchor.Top);
			lineImage.SetImage(resource);
			lineImage.SetUVPixel(512, 496, 24, 8);
			lineImage.SetSize(480f, 8f);
			// The line sits 64 below the top, under the title; SetSize later resizes its width.
			lineImage.SetPosition(0f, -64f);

			closeButton = new LegacyUIRawImageButton(uiCreator);
			closeButton.gameObject.name = "CloseButton";
			closeButton.SetParent(windowImage.GetRectTransform());
			closeButton.SetAnchor(RectTransformAnchor.TopRight);
			closeButton.baseImage.SetImage(resource);
			closeButton.baseImage.SetUVPixel(459, 247, 33, 33);
			closeButton.SetText("×");
			closeButton.SetSizeAndColliderSize(56f, 56f);
			// A 56-wide button centred 36 in from the right and from the top leaves an 8-pixel
			// margin on both sides.
			closeButton.SetPosition(-36f, -36f);
		}

		public RectTransform GetRectTransform()
		{
			return windowImage.GetRectTransform();
		}

		public void SetTitle(string title)
		{
			titleText.text = title;
		}

		public void SetSize(float width, float height)
		{
			windowImage.SetSize(width, height);
			// The line keeps 16 pixels clear on each side: a 600-wide window gets a 568-wide line.
			lineImage.SetSize(width - 32f, 8f);
		}

		public void SetLineActive(bool active)
		{
			lineImage.SetActive(active);
		}

		public void SetCloseButtonActive(bool active)
		{
			closeButton.SetActive(active);
		}

		public bool GetCloseButtonEnableControl()
		{
			return closeButton.GetEnableControl();
		}

		public bool GetPushedFlagCloseButton()
		{
			// A hidden close button never reports a push.
			return closeButton.IsActive() && closeButton.GetPushedFlag();
		}

		//! 下に並ぶボタンをnum個作る.
		public void CreateButtons(int num)
		{
			// Previous bottom buttons are destroyed first, so calling this again leaves no stale
			// buttons.
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].Destroy();
			}
			buttons.Clear();
			Object resource = UIResource.getResource(UIPreset.GetCommonTexture());
			for (int i = 0; i < num; i++) {
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				button.gameObject.name = "Button" + i;
				button.SetParent(windowImage.GetRectTransform());
				button.SetAnchor(RectTransformAnchor.Bottom);
				button.baseImage.SetImage(resource);
				button.baseImage.SetUVPixel(0, 0, 56, 56);
				button.SetSizeAndColliderSize(200f, 64f);
				// No position is set here; callers place each button with SetButtonPosition.
				buttons.Add(button);
			}
		}

		//! いいえ・はいの二つのボタンを作る(0:いいえ 1:はい). closeButtonなら閉じるボタンも残す.
		public void CreateYesNo(string no, string yes, bool closeButtonActive)
		{
			CreateButtons(2);
			SetButton(0, no, UIGlobal.BUTTON_NO_COLOR);
			SetButton(1, yes, UIGlobal.BUTTON_YES_COLOR);
			// Centres 248 apart leave a 48-pixel gap between the 200-wide buttons, with index 0
			// (the no button) on the left.
			SetButtonPosition(0, -124f, 56f);
			SetButtonPosition(1, 124f, 56f);
			SetCloseButtonActive(closeButtonActive);
		}

		public void SetButton(int index, string text, Color color)
		{
			buttons[index].SetText(text);
			buttons[index].SetBaseColor(color);
		}

		public LegacyUIRawImageButton GetButton(int index)
		{
			return buttons[index];
		}

		public void SetButtonSize(int index, float width, float height)
		{
			buttons[index].SetSizeAndColliderSize(width, height);
		}

		//! 下辺の中央からの位置.
		public void SetButtonPosition(int index, float x, float y)
		{
			buttons[index].SetPosition(x, y);
		}

		//! 押された下のボタンの番号. 無ければ-1.
		public int GetPushedExtensionButtonType()
		{
			// Scans in index order and returns the first active pushed button, so a lower index
			// wins; with no buttons it returns -1.
			for (int i = 0; i < buttons.Count; i++) {
				if (buttons[i].IsActive() && buttons[i].GetPushedFlag()) {
					return i;
				}
			}
			return -1;
		}

		public void SetEnableControl(bool enable)
		{
			closeButton.SetEnableControl(enable);
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].SetEnableControl(enable);
			}
		}
	}
}
