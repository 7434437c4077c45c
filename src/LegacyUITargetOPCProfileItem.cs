/*
 * Draws one label/value row: a background bar, a title plate with its text, and a value text, all
 * under a 230×48 root that the owner places. The value text's right-aligned x is cached, and
 * alignment changes shift the text from that cache rather than from its current spot, so switching
 * back and forth never drifts. SetCommentMode rearranges the same objects into a wider, taller
 * layout.
 */
using UnityEngine;

namespace Briletro{
	public class LegacyUITargetOPCProfileItem
	{
		public const int Width = 230;
		public const int Height = 48;
		
		LegacyUIAnimationObjectNew _animationObject;
		LegacyUIRawImage _uiBase;
		LegacyUIRawImage _uiTitleBase;
		
		CustomText _textTitle;
		CustomText _textValue;
		/// <summary>
		/// Right-aligned base for the value text. MiddleCenter draws it 30 to the left of this, and
		/// MiddleLeft 60 to the left.
		/// </summary>
		Vector2 _textValuePos;

		public LegacyUITargetOPCProfileItem(RectTransform parent, LegacyUICreator uiCreator)
		{
			CreateObjects(parent, uiCreator);
		}

		public void Destroy()
		{
			if(_animationObject != null){
				_animationObject.Destroy();
				_animationObject = null;
			}
		}

		void CreateObjects(RectTransform rectTransform, LegacyUICreator uiCreator)
		{
			// No animation type is set, so this root only groups and places the row's pieces.
			_animationObject = new LegacyUIAnimationObjectNew(rectTransform, string.Empty);
			_animationObject.SetAnchor(RectTransformAnchor.TopLeft);
			_animationObject.SetSize(Width, Height);

			var parent = _animationObject.GetTransform();

			var srcObj = UIResource.getResource(UIPreset.GetCommonTexture());

			_uiBase = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_uiBase.SetParent(parent);
			_uiBase.SetAnchor(RectTransformAnchor.Center);
			_uiBase.SetImage(srcObj);
			_uiBase.SetUVPixel(832, 328, 16, 24);
			_uiBase.SetNinePatchBorder(0, 0, 8, 0);
			_uiBase.SetSize(230, 48);
			// Default layout: the bar at x 20, the title plate and title text at 56 from the left
			// edge, and the value text at 88. SetTitlePositionOffset and SetValuePosition add
			// their offsets to these same numbers.
			_uiBase.SetPosition(20, 0);

			_uiTitleBase = new LegacyUIRawImage( LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_uiTitleBase.SetParent(parent);
			_uiTitleBase.SetAnchor(RectTransformAnchor.Left);
			_uiTitleBase.SetImage(srcObj);
			_uiTitleBase.SetUVPixel(800, 328, 24, 24);
			_uiTitleBase.SetNinePatchBorder(8, 0, 8, 0);
			_uiTitleBase.SetSize(90, 48);
			_uiTitleBase.SetPosition(56, 0);

			_textTitle = uiCreator.CreateClipRectText();
			_textTitle.transform.SetParent(parent, false);
			_textTitle.rectTransform.SetAnchor(RectTransformAnchor.Left);
			_textTitle.alignment = TextAnchor.MiddleCenter;
			_textTitle.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textTitle.SetFontSize(22);
			Vector2 s = new Vector2(66, 22);
			_textTitle.rectTransform.sizeDelta = s;
			_textTitle.rectTransform.anchoredPosition = new Vector2(56, 0);

			_textValue = uiCreator.CreateClipRectText();
			_textValue.transform.SetParent(parent, false);
			_textValue.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textValue.alignment = TextAnchor.MiddleRight;
			_textValue.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textValue.SetFontSize(22);
			_textValue.rectTransform.sizeDelta = new Vector2(66, 22);
			_textValue.rectTransform.anchoredPosition = new Vector2(88, 0);

			_textValuePos = new Vector2(88,0);
		}

		public void SetBaseSize(float x)
		{
			_uiBase.SetSize(x, 48);
		}

		public void SetTitleBaseSize(float x)
		{
			_uiTitleBase.SetSize(x, 48);
		}

		public void SetPosition(float x, float y)
		{
			_animationObject.SetPosition(x, y);
		}

		public void SetTitlePositionOffset(float x, float y)
		{
			_uiTitleBase.SetPosition(56 + x, y);
			_textTitle.SetPosition(56 + x, y);
		}

		public void SetValuePosition(float x, float y)
		{
			// Places the value text at the new base with no alignment offset, and updates the
			// cached base.
			_uiBase.SetPosition(20 + x, y);
			_textValue.SetPosition(88 + x, y);
			_textValuePos = new Vector2(88 + x, y);
		}

		public void SetTitle(string title)
		{
			_textTitle.text = title;
		}

		public void SetValue(string value)
		{
			_textValue.text = value;
		}

		public void SetValueAlignment(TextAnchor anchor)
		{
			// An unchanged anchor keeps the current position. An anchor other than the three
			// middle ones leaves both position and alignment as they were. With the default base
			// 88, MiddleCenter puts the text at 58 and MiddleLeft at 28.
			if(_textValue.alignment == anchor) return;

			switch(anchor){
			case TextAnchor.MiddleLeft:
				_textValue.SetPosition(_textValuePos.x-60, _textValuePos.y);
				break;
			case TextAnchor.MiddleCenter:
				_textValue.SetPosition(_textValuePos.x-30, _textValuePos.y);
				break;
			case TextAnchor.MiddleRight:
				_textValue.SetPosition(_textValuePos.x, _textValuePos.y);
				break;
			default:
				return;
			}
			_textValue.alignment = anchor;
		}

		public void SetCommentMode()
		{
			SetTitleBaseSize(120);
			SetTitlePositionOffset(15, 0);
			// Offsets come from the bar's current position, so each call shifts it another 70
			// right and 30 down. From the default x 20 it ends at (90, -30), and the title moves
			// to 71.
			_uiBase.SetSize(370,96);
			Vector2 _uiBasePos = _uiBase.GetPosition();
			_uiBase.SetPosition(_uiBasePos.x+70, _uiBasePos.y-30);
			// This local hides the cached field, so the field is set explicitly below to the
			// right-aligned base matching the left-aligned comment position.
			Vector2 _textValuePos = _textValue.rectTransform.anchoredPosition;
			_textValue.SetPosition(-44, _textValuePos.y-30);
			// For example, a later SetValueAlignment(MiddleCenter) puts the text at 16 − 30 = -14.
			this._textValuePos = new Vector2(-44+60, _textValuePos.y-30);
			_textValue.alignment = TextAnchor.MiddleLeft;
		}
	}
}
