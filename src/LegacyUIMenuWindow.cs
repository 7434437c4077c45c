/*
 * Builds a translucent nine-patch window with a title at the top left, a count at the top right
 * and a row of buttons on its bottom edge. CreateButtons replaces all buttons with hidden ones,
 * and SetButton then fills, shows and types one button by index. Every index must be below the
 * count last passed to CreateButtons. Each button's type is also kept in a parallel list, so that
 * SetEnableControlReserve can turn the window back on without making Invalid buttons pressable.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 題名と件数を上に, ボタンの列を下辺に持つ窓. ボタンはCreateButtonsで作り, 番号で設定する.
	/// </summary>
	public class LegacyUIMenuWindow
	{
		public enum ButtonType
		{
			Normal,
			Cancel,
			Selected,
			Invalid,
		}

		private const float ButtonHeight = 56f;

		private LegacyUICreator uiCreator;
		private LegacyUIRawImage windowImage;
		private CustomText titleText;
		private CustomText countText;
		private List<LegacyUIRawImageButton> buttons = new List<LegacyUIRawImageButton>();
		private List<ButtonType> buttonTypes = new List<ButtonType>();
		private bool enableControl = true;

		public LegacyUIMenuWindow(Transform parent) : this(parent, null)
		{
		}

		public LegacyUIMenuWindow(Transform parent, LegacyUICreator creator)
		{
			// When no creator is given, the window builds its own.
			uiCreator = creator != null ? creator : new LegacyUICreator();
			Object resource = UIResource.getResource(UIPreset.GetCommonTexture());
			windowImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			windowImage.GetRectTransform().gameObject.name = "MenuWindow";
			windowImage.SetParent(parent);
			windowImage.SetImage(resource);
			windowImage.SetUVPixel(0, 0, 56, 56);
			// On the 56-pixel square, 27-pixel borders leave a 2-pixel middle that stretches to
			// fit any window size.
			windowImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			windowImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			windowImage.SetAlphaColor(0.75f);

			titleText = uiCreator.CreateText();
			titleText.gameObject.name = "Title";
			titleText.transform.SetParent(windowImage.GetRectTransform(), false);
			titleText.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			titleText.alignment = TextAnchor.MiddleLeft;
			titleText.SetFontSize(24);
			titleText.rectTransform.sizeDelta = new Vector2(400f, 40f);
			// A 400-wide box centred 224 in from the left starts 24 pixels from the left edge.
			titleText.SetPosition(224f, -28f);

			countText = uiCreator.CreateText();
			countText.gameObject.name = "Count";
			countText.transform.SetParent(windowImage.GetRectTransform(), false);
			countText.rectTransform.SetAnchor(RectTransformAnchor.TopRight);
			countText.alignment = TextAnchor.MiddleRight;
			countText.SetFontSize(22);
			countText.rectTransform.sizeDelta = new Vector2(200f, 40f);
			// Likewise, the 200-wide count box centred 124 in from the right ends 24 pixels from
			// the right edge.
			countText.SetPosition(-124f, -28f);
		}

		public RectTransform GetRectTransform()
		{
			return windowImage.GetRectTransform();
		}

		public void SetTitle(string title)
		{
			titleText.text = title;
		}

		public void SetCount(string count)
		{
			countText.text = count;
		}

		public void SetSize(float width, float height)
		{
			windowImage.SetSize(width, height);
		}

		public Vector2 GetSize()
		{
			return windowImage.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			windowImage.SetPosition(x, y);
		}

		//! 下辺に並ぶボタンをnum個作る.
		public void CreateButtons(int num)
		{
			// Old buttons are destroyed first, so calling this again leaves no stale buttons
			// behind.
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].Destroy();
			}
			buttons.Clear();
			buttonTypes.Clear();
			for (int i = 0; i < num; i++) {
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				button.SetParent(windowImage.GetRectTransform());
				button.SetAnchor(RectTransformAnchor.Bottom);
				button.baseImage.SetImage(UIResource.getResource(UIPreset.GetCommonTexture()));
				button.baseImage.SetUVPixel(0, 0, 56, 56);
				button.SetSizeAndColliderSize(152f, ButtonHeight);
				// From the bottom anchor, a y of half the 56 height puts each button's centre 28
				// above the edge, so the button sits on it.
				button.SetPosition(0f, ButtonHeight * 0.5f);
				// Buttons stay hidden, all at the same centre x, until SetButton and
				// SetButtonPosition are called.
				button.SetActive(false);
				buttons.Add(button);
				// Keeps buttonTypes the same length as buttons, since both lists are read by the
				// same index.
				buttonTypes.Add(ButtonType.Normal);
			}
		}

		public LegacyUIRawImageButton GetButton(int index)
		{
			return buttons[index];
		}

		//! ボタンに種類と文字を付けて表示する.
		public void SetButton(int index, ButtonType type, string text)
		{
			LegacyUIRawImageButton button = buttons[index];
			button.SetText(text);
			button.SetActive(true);
			SetButtonType(index, type);
		}

		//! 種類で色と押せるかが決まる(Invalidは押せない).
		public void SetButtonType(int index, ButtonType type)
		{
			buttonTypes[index] = type;
			LegacyUIRawImageButton button = buttons[index];
			switch (type) {
			case ButtonType.Cancel: button.SetBaseColor(UIGlobal.BUTTON_NO_COLOR); break;
			case ButtonType.Selected: button.SetBaseColor(UIGlobal.SELECT_COLOR); break;
			case ButtonType.Invalid: button.SetBaseColor(UIGlobal.IMAGE_COLOR_GLAY * UIGlobal.DISABLED_COLOR); break;
			default: button.SetBaseColor(UIGlobal.IMAGE_COLOR_BLACK_2); break;
			}
			// Invalid reserves the button as not pressable; every other type reserves it as
			// pressable.
			button.SetEnableControlReserve(type != ButtonType.Invalid);
		}

		public void SetButtonSize(int index, float width)
		{
			buttons[index].SetSizeAndColliderSize(width, ButtonHeight);
		}

		//! 下辺の中央からの横の位置.
		public void SetButtonPosition(int index, float x)
		{
			buttons[index].SetPosition(x, ButtonHeight * 0.5f);
		}

		/// <summary>
		/// Passes the flag to every button as it is, without looking at buttonTypes.
		/// </summary>
		public void SetEnableControl(bool enable)
		{
			enableControl = enable;
			for (int i = 0; i < buttons.Count; i++) {
				buttons[i].SetEnableControl(enable);
			}
		}

		//! 種類による押せる・押せないは残したまま, 窓としての有効・無効を決める.
		public void SetEnableControlReserve(bool enable)
		{
			for (int i = 0; i < buttons.Count; i++) {
				// A button is reserved as enabled only when the window is enabled and the button's
				// type is not Invalid.
				buttons[i].SetEnableControlReserve(enable && buttonTypes[i] != ButtonType.Invalid);
			}
		}
	}
}
