/*
 * A line sized by its content and laid out against the edges of its window.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIScrollableMessageWindowEXに並ぶ一行. 行の高さは中身から決める(calculateHeight). 座標は行の中心.
	/// </summary>
	public class UIScrollableEachLineBase : UIBase
	{
		protected UIScrollableMessageWindowEX scrollableWindow;

		public UIScrollableEachLineBase(UICanvas _uiCanvas, UIScrollableMessageWindowEX _scrollableWindow) : base(_uiCanvas)
		{
			scrollableWindow = _scrollableWindow;
		}

		//! 中身の高さを行の高さにする.
		protected void calculateHeight(int contentHeight)
		{
			height = contentHeight;
		}

		//! 行を寄せる左端(窓の左の余白の内側).
		public int getLeftX()
		{
			return scrollableWindow.getLineLeftX();
		}

		public int getRightX()
		{
			return scrollableWindow.getLineRightX();
		}

		//! 行の下端.
		public int getBottomY()
		{
			// y is the line's centre and grows downward, so y 100 with height 40 gives 120.
			return y + height / 2;
		}
	}
}
