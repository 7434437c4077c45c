/*
 * Keeps a bounded chat log as child lines of a scrolling window. Each add method builds one line
 * type, sets its text or stamp and whether the player sent it, then addLine appends it, dropping
 * the oldest line once the list is at itemMax. After every add and every move, locateLines
 * restacks all lines from the bottom edge upward.
 */
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// The log of a friend talk or the notice board: lines (dates, balloons, stamps) stacked from the
	/// bottom of the window up, newest at the bottom. Past the item limit the oldest line is dropped.
	/// </summary>
	public class UIFriendMessageLogWindow : UIScrollableMessageWindowEX
	{
		private const int WINDOW_WIDTH = 440;
		private const int WINDOW_HEIGHT = 520;
		//! 行と行の間.
		private const int LINE_SPACE = 8;

		/// <summary>
		/// Upper bound on kept lines; once the list reaches it, each new line drops exactly one old
		/// one.
		/// </summary>
		private int itemMax;
		private List<UIScrollableEachLineBase> lines = new List<UIScrollableEachLineBase>();

		public UIFriendMessageLogWindow(UICanvas _uiCanvas, int _itemMax, Message _message) : base(_uiCanvas)
		{
			itemMax = _itemMax;
			setSize(WINDOW_WIDTH, WINDOW_HEIGHT);
		}

		//! 日付の行.
		public void addTime(string _text)
		{
			UITimeStamp line = new UITimeStamp(uiCanvas, this);
			line.setTimeText(_text);
			addLine(line);
		}

		public void addStamp(bool _isPlayer, string _onlineID, int _stampID)
		{
			UIStampImage line = new UIStampImage(uiCanvas, this);
			line.setImageByStampID(_stampID);
			line.setMyMessageFlag(_isPlayer);
			addLine(line);
		}

		public void addMessage(bool _isPlayer, string _onlineID, string _text)
		{
			UISpeechBalloon line = new UISpeechBalloon(uiCanvas, this);
			line.setText(_text);
			line.setMyMessageFlag(_isPlayer);
			addLine(line);
		}

		//! 名前の付いた吹き出し(掲示板).
		public void addNameMessage(bool _isPlayer, string _name, string _text)
		{
			UINameSpeechBalloon line = new UINameSpeechBalloon(uiCanvas, this);
			line.SetName(_name);
			line.setText(_text);
			line.setMyMessageFlag(_isPlayer);
			addLine(line);
		}

		public void deleteAllMessage()
		{
			for (int i = 0; i < lines.Count; i++)
			{
				lines[i].setDestroyImmediately();
				// Removing it from optionalUI as well keeps the window from holding lines that are
				// already destroyed.
				optionalUI.Remove(lines[i]);
			}
			lines.Clear();
		}

		public override void setPosition(int _x, int _y)
		{
			// Lines are placed relative to the window, so they must be restacked after every move.
			base.setPosition(_x, _y);
			locateLines();
		}

		private void addLine(UIScrollableEachLineBase line)
		{
			// For example, with itemMax 3 and three lines held, a fourth add destroys lines[0] and
			// the list stays at three.
			if (itemMax <= lines.Count)
			{
				lines[0].setDestroyImmediately();
				optionalUI.Remove(lines[0]);
				lines.RemoveAt(0);
			}
			lines.Add(line);
			addOptionalUIAndInstantiate(line);
			locateLines();
		}

		//! 新しい行ほど下. 一番下の行の下端が窓の下端(余白の内側)に来る.
		private void locateLines()
		{
			// y is the window's center and larger y lies lower, so this is the bottom edge minus
			// one LINE_SPACE. For example, y 300 and height 520 give 552; a 40-high line is
			// centered at 532, and the next line's bottom becomes 504.
			int bottom = y + height / 2 - LINE_SPACE;
			for (int i = lines.Count - 1; 0 <= i; i--)
			{
				UIScrollableEachLineBase line = lines[i];
				line.setPosition(x, bottom - line.getHeight() / 2);
				bottom -= line.getHeight() + LINE_SPACE;
			}
		}
	}
}
