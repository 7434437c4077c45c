/*
 * A scroll-list line holding one text object that follows the line's position.
 */
namespace Briletro {

public class UIScrollableEachLineText : UIScrollableEachLineBase {

	UIWrapText uiText;

	public UIScrollableEachLineText(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas, _scrollableWindow) {
		uiText = new UIWrapText(uiCanvas);
	}

	protected override	void	createObjects() {
		addOptionalUIAndInstantiate(uiText);
	}

	public override void setPosition(int _x, int _y) {
		base.setPosition(_x, _y);
		// The text is placed after the base call so it uses the updated x and y.
		uiText.setPosition(x, y);
	}

	public void setText(string _str) {
		uiText.setText(_str);
	}

}

}
