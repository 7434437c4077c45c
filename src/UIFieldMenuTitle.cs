/*
 * Draws a title bar at the screen's bottom-left: a back button, a nine-patch backing image to its
 * right, and a shadowed 40-point text label. All positions come from the screen's left and bottom
 * edges in locateObjects, which runs after creation and again whenever the screen size changes.
 * setClosingButton switches the button between two sprite regions, and the pushed state is exposed
 * through getPushedBackButton.
 */
namespace Briletro {

	public class UIFieldMenuTitle : UIBase
	{
		UIMenuButton uiButton = null;
		UIWrapImage uiImageBack = null;
		UIWrapText uiText = null;

		public UIFieldMenuTitle(UICanvas _uiCanvas) : base(_uiCanvas)
		{
			setOpenCloseAnimation(OPEN_CLOSE_ANIMATION.FADE);
		}

		protected override void createObjects()
		{
			uiImageBack = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			addOptionalUIAndInstantiate(uiImageBack);
			uiImageBack.setSize(408, 64);
			uiImageBack.setUVPixel(392, 224, 48, 64);
			uiImageBack.setNinePatchBorder(0f, 0f, 32f, 0f);

			uiText = new UIWrapText(uiCanvas);
			addOptionalUIAndInstantiate(uiText);
			uiText.setAnchor(UIAnchor.POSX.LEFT, UIAnchor.POSY.TOP);
			uiText.setFontSize(40);
			uiText.setColor(new UnityEngine.Color32(246, 246, 246, 255));
			uiText.setShadow(true);
			uiText.setShadowColor(new UnityEngine.Color32(55, 55, 55, 255));
			uiText.setShadowOffset(new UnityEngine.Vector2(3f , -3f));

			uiButton = new UIMenuButton(uiCanvas);
			uiButton.setButtonType(UIMenuButton.BUTTON_TYPE.IMAGE_ONLY);
			addOptionalUIAndInstantiate(uiButton);
			uiButton.setSize(112, 120);

			// The non-closing sprite is the default, so a newly created title shows that variant
			// until a caller changes it.
			setClosingButton(false);

			locateObjects();
		}

		public override void CalledChangedScreenSize()
		{
			locateObjects();
		}

		void locateObjects()
		{
			int left = UIGlobal.uiScreen.getLeftX();
			int bottom = UIGlobal.uiScreen.getBottomY();
			// With a 112x120 button, the centre is at left + 48 and bottom - 36, so the button
			// runs from left - 8 to left + 104.
			uiButton.setPosition(left - 8 + uiButton.getWidth() / 2, bottom + 24 - uiButton.getHeight() / 2);

			// The backing image starts 16 pixels inside the button's right edge, so the two
			// overlap. With a width of 408, the image's centre is buttonX + 56 - 16 + 204 =
			// buttonX + 244.
			uiImageBack.setPosition(uiButton.getX() + uiButton.getWidth() / 2 - 16 + uiImageBack.getWidth() / 2, uiButton.getY());
			uiText.setPosition(left + 120, bottom - 64);
		}

		public void setText(string _text)
		{
			uiText.setText(_text);
		}

		public void setClosingButton(bool _flag)
		{
			if (_flag)
			{
				uiButton.setUVPixel(448, 296, 112, 120);
			}
			else
			{
				uiButton.setUVPixel(336, 296, 112, 120);
			}
		}

		public bool getPushedBackButton()
		{
			return uiButton.getPushedFlag();
		}

		public UIMenuButton getBackButton()
		{
			return uiButton;
		}
	}

}
