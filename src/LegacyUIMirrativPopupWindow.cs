/*
 * Builds a modal two-button popup over a UI canvas: a backdrop image sized to the canvas, and an
 * animated window with a title, body text and two buttons, each decorated with an image, whose
 * strings come from the system menu messages. The class is its own open and close animation
 * handler, so the animation object calls back into the open and close methods below, which scale
 * the window and fade the backdrop. Callers poll GetResult and GetCloseButtonPushedFlag for input,
 * and must call Destroy to release the backdrop and the animation object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Briletro
{
	public class LegacyUIMirrativPopupWindow : IUIAnimationOpen, IUIAnimationClose
	{
		private const int Width = 688;
		private const int Height = 352;
		private RectTransform _rectTransform;
		private LegacyUIPopupWindow _window = null;
		private LegacyUIRawImage _back = null;
		private LegacyUIAnimationObjectNew _animationObject = null;
		private CustomText _uiTextContent;

		#region public
		public LegacyUIMirrativPopupWindow(UICanvas uiCanvas, FieldMessageResource message, LegacyUICreator uiCreator)
		{
			// With the Full anchor, a 0,0 size keeps the backdrop matched to the canvas bounds, so
			// it covers everything behind the window.
			_back = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_back.SetParent(uiCanvas.canvasTransform);
			_back.SetAnchor(RectTransformAnchor.Full);
			_back.SetSize(0, 0);

			_animationObject = new LegacyUIAnimationObjectNew(uiCanvas.canvasTransform, "");
			_animationObject.SetAnimationType(LegacyUIAnimationObjectNew.AnimationType.Custom);
			// Registering this object for both open and close, with the Custom type, makes the
			// animation object drive the IUIAnimationOpen and IUIAnimationClose methods of this
			// class.
			_animationObject.SetOpenObject(this);
			_animationObject.SetCloseObject(this);
			_rectTransform = _animationObject.GetTransform();
			_window = new LegacyUIPopupWindow(_rectTransform, uiCreator);
			// Both buttons must exist before CreateButton addresses indexes 0 and 1.
			_window.CreateButtons(2);
			//:: ボタン
			CreateButton(0, message.systemMenuMessage.GetMessage(3003), uiCreator);
			CreateButton(1, message.systemMenuMessage.GetMessage(3004), uiCreator);
			// Each button is 304 wide, so centres at -160 and 160 span -312..-8 and 8..312,
			// leaving a 16-unit gap inside the 688-wide window.
			_window.SetButtonPosition(0, -160, 76);
			_window.SetButtonPosition(1, 160, 76);
			_window.SetTitle(message.systemMenuMessage.GetMessage(3001));
			_window.SetLineActive(false);

			//内容
			_uiTextContent = uiCreator.CreateText();
			_uiTextContent.rectTransform.SetParent(_window.GetRectTransform(), false);
			_uiTextContent.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_uiTextContent.alignment = TextAnchor.UpperLeft;
			_uiTextContent.color = UIPreset.GetNormalTextColor();
			_uiTextContent.SetFontSize(22);
			_uiTextContent.text = message.systemMenuMessage.GetMessage(3002);


			// Runs last because SetSize touches _rectTransform, _window and the body text, which
			// must all exist by then.
			this.SetSize(Width, Height);
		}

		public void Destroy()
		{
			if(_animationObject != null)
			{
				_animationObject.Destroy();
				_animationObject = null;
			}
			if(_back != null)
			{
				_back.Destroy();
				_back = null;
			}
		}

		public int GetResult()
		{
			return _window.GetPushedExtensionButtonType();
		}

		/// <summary>
		/// While close control is disabled this returns false, even if the back key is pressed.
		/// </summary>
		public bool GetCloseButtonPushedFlag()
		{
			if (_window.GetCloseButtonEnableControl() == false)
			{
				return false;
			}

			return _window.GetPushedFlagCloseButton() || KeyConfig.ActionBackDown();
		}

		public void SetActive(bool b)
		{
			_back.SetActive(b);
			_animationObject.SetActive(b);
		}

		public bool IsActive()
		{
			return _animationObject.IsActive();
		}

		public void SetEnabled(bool b)
		{
			_window.SetEnableControl(b);
		}

		public void SetSize(float width, float height)
		{
			_rectTransform.sizeDelta = new Vector2(width, height);
			_window.SetSize(width, height);
			// The body text is inset from the window, so 688x352 leaves a 624x248 text area.
			_uiTextContent.rectTransform.sizeDelta = new Vector2(width - 64, height - 104);
		}
		#endregion

		#region IUIAnimationOpen
		public void StartOpenAnimation()
		{
			// Setting scale 0 before starting keeps the window from showing at full size before
			// the first update.
			_animationObject.SetScale(0, 0);
			_animationObject.StartOpenAnimation();
			SetEnabled(true);
			this.SetActive(true);
		}

		public void UpdateOpenAnimation(float t)
		{
			// Back easing overshoots past 1 before settling, which gives the window a pop, while
			// the backdrop alpha rises linearly, e.g. t=0.5 gives alpha 0.25 and t=1 gives 0.5.
			float f1 = EaseHelper.BackEaseOut(t);
			float f2 = MathHelper.Lerp(0, 1, f1);
			float f3 = MathHelper.Lerp(0.0f, 0.5f, t);
			_animationObject.SetScale(f2, f2);
			_back.SetColor(new Color(0, 0, 0, f3));
		}

		public void EndOpenAnimation()
		{
			SetEnabled(true);
		}
		#endregion

		#region IUIAnimationClose
		public void StartCloseAnimation()
		{
			_animationObject.SetScale(1, 1);
			_animationObject.StartCloseAnimation();
			// Input is disabled for the whole shrink, so the buttons cannot be pressed while the
			// window closes.
			this.SetEnabled(false);
		}

		public void UpdateCloseAnimation(float t)
		{
			// Quad ease-in gives scale 1-t², e.g. t=0.5 gives scale 0.75 and backdrop alpha 0.25.
			float f1 = EaseHelper.QuadEaseIn(t);
			float f2 = MathHelper.Lerp(1, 0, f1);
			float f3 = MathHelper.Lerp(0.5f, 0, t);
			_animationObject.SetScale(f2, f2);
			_back.SetColor(new Color(0, 0, 0, f3));
		}
		#endregion

		#region private
		/// <summary>
		/// Each button's text is moved 22 down to make room for a 216x48 region taken from the
		/// top-left of the shared image resource, placed 32 below the button's top.
		/// </summary>
		private void CreateButton(int index, string message, LegacyUICreator uiCreator)
		{
			_window.SetButton(index, message, UIPreset.GetButtonNormalColor());
			_window.SetButtonSize(index, 304, 96);
			LegacyUIRawImageButton item = _window.GetButton(index);
			item.SetTextPosition(new Vector2(0, -22));
			UnityEngine.Object uiResource = UIResource.getResource(UIResource.NUM.IMG_000_MIRRATIV);
			var _image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_image.SetParent(item.GetTransform());
			_image.SetAnchor(RectTransformAnchor.Top);
			_image.SetImage(uiResource);
			_image.SetUVPixel(0, 0, 216, 48);
			_image.SetSize(216, 48);
			_image.SetPosition(0, -32);
		}

		#endregion
	}

}
