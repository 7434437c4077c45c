/*
 * Builds a menu button from three parts on one canvas: a nine-patch background image, a text label
 * and a hit area. Size and position set on the button are passed to all three, alpha to the image
 * and the label, and the combined enable state to the hit area only. The background colour comes
 * from the BUTTON_BG_TYPE, and the image-only type suspends the label when the objects are
 * created. getPushedFlag reports the hit area's pushed flag.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せるボタン: 画像(下地), 文字, 当たり. IMAGE_ONLYは文字を持たない. 下地の色は種類(BUTTON_BG_TYPE)で決まる.
	/// </summary>
	public class UIMenuButton : UIControllable
	{
		public enum BUTTON_TYPE
		{
			NORMAL,
			IMAGE_ONLY,
		}

		public enum BUTTON_BG_TYPE
		{
			NORMAL,
			TARGET_PC,
			TARGET_SNPC,
			TARGET_NPC,
			TARGET_ENEMY,
			TARGET_ITEM,
		}

		private UIWrapImage uiImage;
		private UIWrapText uiText;
		private UIWrapButton uiButton;
		private BUTTON_TYPE buttonType = BUTTON_TYPE.NORMAL;

		public UIMenuButton(UICanvas _uiCanvas) : base(_uiCanvas)
		{
			uiImage = new UIWrapImage(_uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			uiText = new UIWrapText(_uiCanvas);
			uiButton = new UIWrapButton(_uiCanvas);
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(uiImage);
			addOptionalUIAndInstantiate(uiText);
			addOptionalUIAndInstantiate(uiButton);
			// Checked only at object creation, so for the label to be suspended here setButtonType
			// must be called before the button is instantiated; a later call only changes the
			// label's independent resume flag.
			if (buttonType == BUTTON_TYPE.IMAGE_ONLY) {
				uiText.setSuspendImmediately();
			}
		}

		public void setButtonType(BUTTON_TYPE type)
		{
			buttonType = type;
			uiText.setIndependentResumeFlag(type == BUTTON_TYPE.IMAGE_ONLY);
		}

		public void setBGType(BUTTON_BG_TYPE type)
		{
			// NORMAL and any other unlisted value fall to white, the same colour as TARGET_NPC.
			switch (type) {
			case BUTTON_BG_TYPE.TARGET_PC: uiImage.setColor(UIGlobal.IMAGE_COLOR_BLUE); break;
			case BUTTON_BG_TYPE.TARGET_SNPC: uiImage.setColor(UIGlobal.EQUIP_COLOR_BLUE); break;
			case BUTTON_BG_TYPE.TARGET_NPC: uiImage.setColor(UIGlobal.IMAGE_COLOR_WHITE); break;
			case BUTTON_BG_TYPE.TARGET_ENEMY: uiImage.setColor(UIGlobal.IMAGE_COLOR_RED); break;
			case BUTTON_BG_TYPE.TARGET_ITEM: uiImage.setColor(UIGlobal.IMAGE_COLOR_ORANGE); break;
			default: uiImage.setColor(UIGlobal.IMAGE_COLOR_WHITE); break;
			}
		}

		public void setImage(Object image)
		{
			uiImage.setImage(image);
		}

		public void setUVPixel(int _x, int _y, int _width, int _height)
		{
			uiImage.setUVPixel(_x, _y, _width, _height);
		}

		public void setText(string text)
		{
			uiText.setText(text);
		}

		public void setTextColor(Color color)
		{
			uiText.setColor(color);
		}

		public override void setAlphaColor(float alpha)
		{
			uiImage.setAlphaColor(alpha);
			uiText.setAlphaColor(alpha);
		}

		public override void setSize(int _width, int _height)
		{
			base.setSize(_width, _height);
			// The parts take the width and height the base class holds after its call, not the raw
			// arguments.
			uiImage.setSize(width, height);
			uiText.setSize(width, height);
			uiButton.setSize(width, height);
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			uiImage.setPosition(x, y);
			uiText.setPosition(x, y);
			uiButton.setPosition(x, y);
		}

		protected override void totalizedEnableStatedChanged(bool enable)
		{
			base.totalizedEnableStatedChanged(enable);
			// Only the hit area follows the enable state; the image and the label get no change
			// here.
			uiButton.setEnableControl(enable);
		}

		public bool getPushedFlag()
		{
			return uiButton.getPushedFlag();
		}
	}
}
