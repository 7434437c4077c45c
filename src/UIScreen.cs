/*
 * Screen size and safe-area edges in canvas units, all read from coords. The right and bottom
 * edges turn coords' inset widths into positions.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 画面全体の寸法 (UIGlobal.uiScreen). 左上が原点, yは下向き, キャンバスの単位.
	/// coordsはキャンバスの大きさとセーフエリアの幅を持つ.
	/// </summary>
	public class UIScreen
	{
		//! 画面の外まで覆うものに足す余白(片側).
		private const int OUTSIDE_MARGIN = 64;

		public UICoordinateSystem coords = new UICoordinateSystem();

		public int getWidth()
		{
			return coords.getWidth();
		}

		public int getHeight()
		{
			return coords.getHeight();
		}

		//! 画面の外までの幅.
		public int getWidthPlus()
		{
			// OUTSIDE_MARGIN is added on both sides, so a width of 1280 gives 1408.
			return coords.getWidth() + OUTSIDE_MARGIN * 2;
		}

		public int getHeightPlus()
		{
			return coords.getHeight() + OUTSIDE_MARGIN * 2;
		}

		public int getCenterX()
		{
			return coords.getWidth() / 2;
		}

		public int getCenterY()
		{
			return coords.getHeight() / 2;
		}

		//! セーフエリアの左端.
		public int getLeftX()
		{
			return coords.getLeftX();
		}

		//! セーフエリアの右端.
		public int getRightX()
		{
			// coords gives the right inset width, so a width of 1280 with an inset of 40 gives an
			// edge at 1240.
			return coords.getWidth() - coords.getRightX();
		}

		//! セーフエリアの上端.
		public int getTopY()
		{
			return coords.getTopY();
		}

		//! セーフエリアの下端.
		public int getBottomY()
		{
			// Works like the right edge: the height minus the bottom inset.
			return coords.getHeight() - coords.getBottomY();
		}

		//! 画面の下端(セーフエリアを含まない).
		public int getBottomYFull()
		{
			return coords.getHeight();
		}
	}
}
