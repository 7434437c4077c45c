/*
 * Builds one row of a scrolling menu: a nine-patch image with centred text on top. A row built by
 * the full constructor can be copied and wrapped through Duplicate, which finds the image and the
 * text by child index. SetButtonType sets the colours and whether presses count, and GetPushedFlag
 * judges a press from the released pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// スクロール領域に並ぶメニューの一項目. 子は順に [0]画像 [1]文字. 押されたかは, 離したポインタの
	/// 押し始めの物(pointerPress)か位置がこの項目の上かで決める. 押せないもの(Invalid)は押されない.
	/// </summary>
	public class LegacyUIMenuButton : LegacyUITableViewItemBase
	{
		public int tag;

		private LegacyUIRawImage image;
		private CustomText text;
		private LegacyUIMenuButtonType buttonType = LegacyUIMenuButtonType.Normal;

		//! 後から複製(Duplicate)を包むもの.
		public LegacyUIMenuButton()
		{
		}

		public LegacyUIMenuButton(UICanvas uiCanvas, RectTransform parent, LegacyUICreator uiCreator) : base(parent)
		{
			gameObject.name = "MenuButton";
			image = LegacyUIUtil.CreateBaseImage(LegacyUIRawImage.ImageType.NinePatchClipRect, UIResource.getResource(UIPreset.GetCommonTexture()), uiCreator);
			// Parenting the image before the text makes them child 0 and child 1, which are the
			// indices Duplicate reads back.
			image.SetParent(rectTransform);
			text = uiCreator.CreateClipRectText();
			text.transform.SetParent(rectTransform, false);
			text.alignment = TextAnchor.MiddleCenter;
			text.SetFontSize(24);
			SetButtonType(LegacyUIMenuButtonType.Normal);
		}

		/// <summary>
		/// Rebinds this wrapper to a copy instead of building children, so res needs a RawImage at
		/// child 0 and a CustomText at child 1.
		/// </summary>
		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			image = new LegacyUIRawImage(res.transform.GetChild(0).GetComponent<RawImage>());
			text = res.transform.GetChild(1).GetComponent<CustomText>();
		}

		//! 項目の大きさ. 画像と文字は中央に置く.
		public override void SetSize(float width, float height)
		{
			base.SetSize(width, height);
			// A top-left anchor plus half the size centres both parts: a 200 by 60 row puts the
			// image and the text at (100, -30).
			image.SetPosition(width * 0.5f, -height * 0.5f);
			image.SetAnchor(RectTransformAnchor.TopLeft);
			text.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			text.rectTransform.sizeDelta = new Vector2(width, height);
			text.SetPosition(width * 0.5f, -height * 0.5f);
		}

		public void SetImageSize(float width, float height)
		{
			image.SetSize(width, height);
		}

		public void SetText(string str)
		{
			text.text = str;
		}

		public void SetButtonType(LegacyUIMenuButtonType type)
		{
			buttonType = type;
			switch (type) {
			case LegacyUIMenuButtonType.Selected: image.SetColor(UIGlobal.SELECT_COLOR); break;
			case LegacyUIMenuButtonType.Invalid: image.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2 * UIGlobal.DISABLED_COLOR); break;
			case LegacyUIMenuButtonType.Cansel: image.SetColor(UIGlobal.BUTTON_NO_COLOR); break;
			default: image.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2); break;
			}
			text.color = type == LegacyUIMenuButtonType.Invalid ? UIGlobal.NORMAL_TEXT_COLOR_WHITE * UIGlobal.DISABLED_COLOR : UIGlobal.NORMAL_TEXT_COLOR_WHITE;
		}

		//! 有効なら明るく, 無効なら暗く.
		public void SetEnableControlColor(bool enable)
		{
			// Only the red channel is used, as an alpha: 1 when enabled, DISABLED_COLOR.r
			// otherwise. The text keeps its RGB, so the colours from SetButtonType survive.
			Color alpha = enable ? Color.white : UIGlobal.DISABLED_COLOR;
			image.SetAlphaColor(alpha.r);
			Color c = text.color;
			c.a = alpha.r;
			text.color = c;
		}

		//! 離したポインタ(e)がこの項目を押していたか.
		public bool GetPushedFlag(PointerEventData e)
		{
			if (buttonType == LegacyUIMenuButtonType.Invalid) {
				return false;
			}
			// When a press target is recorded, it decides alone: the row counts if the press began
			// on it or on any of its children.
			if (e.pointerPress != null) {
				return e.pointerPress.transform == rectTransform || e.pointerPress.transform.IsChildOf(rectTransform);
			}
			// With no press target, this falls back to whether the release position lies inside
			// the row.
			return RectTransformExtension.RectangleContainsScreenPoint(rectTransform, e.position, e.pressEventCamera);
		}
	
		//! The button's transform (the tutorial guide points at it).
		public RectTransform GetTransform()
		{
			return rectTransform;
		}
	}
}
