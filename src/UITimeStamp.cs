/*
 * A time label centred over a 136x40 nine-patch background, both placed at the line's x and y. The
 * line reserves 56 pixels of height, more than the background, which leaves spacing around it in
 * the list.
 */
namespace Briletro {

	public class UITimeStamp : UIScrollableEachLineBase
	{
		const int AREA_HEIGHT = 56;

		const int BACKGROUND_WIDTH	= 136;
		const int BACKGROUND_HEIGHT	= 40;

		UIWrapImage uiBackGround;
		UIWrapText uiTextTime;

		public UITimeStamp(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas, _scrollableWindow)
		{
			uiBackGround = new UIWrapImage(uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			uiBackGround.setImage(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
			uiBackGround.setUVPixel(872, 80, AREA_HEIGHT, BACKGROUND_HEIGHT);
			uiBackGround.setNinePatchBorder(24, 0, 24, 0);
			uiBackGround.setSize(BACKGROUND_WIDTH, BACKGROUND_HEIGHT);
			uiTextTime = new UIWrapText(uiCanvas);
			// The line height is AREA_HEIGHT, 56, rather than the 40-pixel background height.
			calculateHeight(AREA_HEIGHT);
		}
		
		protected override void createObjects() {
			addOptionalUIAndInstantiate(uiBackGround);
			addOptionalUIAndInstantiate(uiTextTime);
		}

		public override void setPosition(int _x, int _y) {
			base.setPosition(_x, _y);
			// The background and text share one centre point, so the text is centred on the
			// background.
			uiBackGround.setPosition(x, y);
			uiTextTime.setPosition(x, y);
		}

		public void setTimeText(string _text)
		{
			uiTextTime.setText(_text);
		}
	}

}
