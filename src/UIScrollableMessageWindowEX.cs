/*
 * Gives lines their left and right edges: half the width either side of the centre x, inset by
 * MARGIN.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 行(UIScrollableEachLineBase)を縦に並べる窓. 行は窓の左右の端(余白を除く)に寄せて置かれる.
	/// </summary>
	public class UIScrollableMessageWindowEX : UIControllable
	{
		//! 窓の縁から行までの余白.
		private const int MARGIN = 16;

		public UIScrollableMessageWindowEX(UICanvas _uiCanvas) : base(_uiCanvas)
		{
		}

		//! 行を寄せる左端.
		public int getLineLeftX()
		{
			// For example, x 640 with width 600 gives 356.
			return x - width / 2 + MARGIN;
		}

		//! 行を寄せる右端.
		public int getLineRightX()
		{
			return x + width / 2 - MARGIN;
		}
	}
}
