/*
 * A chat bubble line built from a message window with black text, a minimum size of 48x40 and a
 * starting size of 360x40. Own messages are aligned to the line's right edge and use one
 * background region, and the other person's messages use the left edge and another region. Each
 * update resizes the background to fit the text and re-aligns the bubble only when its width
 * changed, so it stays against its edge as text is added.
 */
namespace Briletro {

public class UISpeechBalloon : UIScrollableEachLineBase {

	UIMessageWindow uiMessageWindow;

	bool myMessageFlag;

	public UISpeechBalloon(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas, _scrollableWindow) {
		uiMessageWindow	= new UIMessageWindow(uiCanvas);
		uiMessageWindow.setBackGround(UIResource.getResource(UIResource.NUM.LOGO_RES_START));
		uiMessageWindow.setBorder(24, 0, 24, 0);
		uiMessageWindow.setTextColor(UIGlobal.NORMAL_TEXT_COLOR_BLACK);
		uiMessageWindow.setFrameWidthHeight(14.0f, 9.0f);
		uiMessageWindow.setMinSize(48, BALLOON_HEIGHT);
		uiMessageWindow.setAutoReturn(false);
		uiMessageWindow.setSize(BALLOON_WIDTH, BALLOON_HEIGHT);
		// The line height comes from the window's initial height.
		calculateHeight(uiMessageWindow.getHeight());
	}

	protected override void createObjects() {
		addOptionalUIAndInstantiate(uiMessageWindow);
	}

	protected override void afterInstantiateOrResume(bool instantiate){
		base.afterInstantiateOrResume(instantiate);
		// The window's draw count is reset each time the line is instantiated or resumed.
		uiMessageWindow.resetDrawCount();
	}

	public override void setPosition(int _x, int _y) {
		base.setPosition(_x, _y);
		locateObjects();
	}

	protected override void updateNormal() {
		int	width = uiMessageWindow.getWidth();
		uiMessageWindow.resizeBackGroundFitToTextSize();
		// Re-aligning only on a width change skips the layout work on frames where the bubble size
		// is stable.
		if (uiMessageWindow.getWidth() != width) {
			locateObjects();
		}
	}

	void locateObjects() {
		int px;
		if (myMessageFlag) {
			px = getRightX();
			// Placement is by centre: with a right edge of 700 and a width of 200, the centre is
			// 600.
			uiMessageWindow.setPosition(px - uiMessageWindow.getWidth() / 2, y);
		} else {
			px = getLeftX();
			uiMessageWindow.setPosition(px + uiMessageWindow.getWidth() / 2, y);
		}
		
	}

	public void setText(string _str) {
		uiMessageWindow.setText(_str);
	}

	public void setDate(string _dateStr) {
	}

	public void setMyMessageFlag(bool _flag) {
		this.myMessageFlag = _flag;
		if (myMessageFlag) {
			uiMessageWindow.setBackGroundUV(872, 120, 56, BALLOON_HEIGHT);
		} else {
			uiMessageWindow.setBackGroundUV(816, 120, 56, BALLOON_HEIGHT);
		}
		// The window is re-aligned here because the side depends on the flag just set.
		locateObjects();
	}

	const int BALLOON_WIDTH		= 360;
	const int BALLOON_HEIGHT	= 40;

}

}
