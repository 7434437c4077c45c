/*
 * Shows a message date next to a chat line, placed against the line's right edge for the user's
 * own messages and against its left edge for the other person's.
 */
namespace Briletro {

	public class UIDateInFriendMessageLog : UIBase
	{
		public const int WIDTH = 104;
		const int HEIGHT	= 22;

		UIWrapText uiTextDate;

		bool myMessageFlag;

		public UIDateInFriendMessageLog(UICanvas _uiCanvas) : base(_uiCanvas)
		{
			uiTextDate = new UIWrapText(uiCanvas);
			// The width is fixed at WIDTH, while the height stays whatever the text object already
			// reports.
			uiTextDate.setSize(WIDTH, uiTextDate.getHeight());
			uiTextDate.setColor(UIGlobal.NORMAL_TEXT_COLOR_WHITE);
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(uiTextDate);
		}

		public void locateObjectDependingEachLinePosition(UIScrollableEachLineBase eachLine)
		{
			int px;
			// Positions are given as centres, so the label sits half its height from the line's
			// bottom edge.
			int py = eachLine.getBottomY() - uiTextDate.getHeight() / 2;
			if (myMessageFlag)					//自分の発言.
			{
				px = eachLine.getRightX();
				// Centre is edge minus half width: with a right edge of 500 and a width of 104,
				// the centre is 448, so the label ends exactly at 500.
				uiTextDate.setPosition(px - uiTextDate.getWidth() / 2, py);
				px -= uiTextDate.getWidth();
			}
			else												//相手の発言.
			{
				px = eachLine.getLeftX();
				uiTextDate.setPosition(px + uiTextDate.getWidth() / 2, py);
				px += uiTextDate.getWidth();
			}
		}

		public void setDate(string _dateStr)
		{
			uiTextDate.setText(_dateStr);
		}

		public void setMyMessageFlag(bool _flag)
		{
			myMessageFlag = _flag;
		}
	}

}
