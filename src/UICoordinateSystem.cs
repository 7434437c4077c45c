/*
 * Maps the physical screen to a canvas space whose short side is 720 units, and converts screen
 * pixels, viewport values and safe-area margins into that space. update reads Screen.width and
 * Screen.height and must be called again when they change. The safe-area margins are stored as
 * fractions and scaled by the current canvas size on each get.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// キャンバスの座標系. 短い辺をREFERENCE_SHORT_SIDEに合わせ, 長い辺は画面の縦横比で伸ばす.
	/// getLeftX/getRightX/getTopY/getBottomYはセーフエリアの外側の幅(キャンバスの単位). セーフエリアは
	/// setSafeAreaで画面に対する割合(ScreenSafeAreaのGetLeft/GetRight/GetTop/GetBottom)を受け取る.
	/// </summary>
	public class UICoordinateSystem
	{
		public const int REFERENCE_SHORT_SIDE = 720;

		private int screenWidth;
		private int screenHeight;
		private int width;
		private int height;
		private float safeLeft;
		private float safeRight;
		private float safeTop;
		private float safeBottom;

		public UICoordinateSystem()
		{
			update();
		}

		//! 画面の大きさとセーフエリアを読み直す.
		public void update()
		{
			// Clamping to 1 keeps the divisions below from dividing by zero.
			screenWidth = Mathf.Max(Screen.width, 1);
			screenHeight = Mathf.Max(Screen.height, 1);
			if (screenWidth >= screenHeight) {
				height = REFERENCE_SHORT_SIDE;
				// Widening to long avoids overflow before the division; a 1920x1080 screen gives
				// 720*1920/1080 = 1280, so the canvas is 1280x720.
				width = (int)((long)REFERENCE_SHORT_SIDE * screenWidth / screenHeight);
			} else {
				width = REFERENCE_SHORT_SIDE;
				height = (int)((long)REFERENCE_SHORT_SIDE * screenHeight / screenWidth);
			}
		}

		//! セーフエリアの外側の幅(画面に対する割合).
		public void setSafeArea(float left, float right, float top, float bottom)
		{
			safeLeft = left;
			safeRight = right;
			safeTop = top;
			safeBottom = bottom;
		}

		public int getWidth()
		{
			return width;
		}

		public int getHeight()
		{
			return height;
		}

		public int getLeftX()
		{
			return (int)(safeLeft * width);
		}

		public int getRightX()
		{
			return (int)(safeRight * width);
		}

		public int getTopY()
		{
			return (int)(safeTop * height);
		}

		public int getBottomY()
		{
			return (int)(safeBottom * height);
		}

		//! 実画面のピクセル(左下原点)をキャンバスのx(左上原点)へ.
		public int convertFromActualScreenX(int x)
		{
			// Scales by canvas width over screen width; on a 1280-wide canvas from a 1920-wide
			// screen, pixel 960 maps to 640.
			return (int)((long)x * width / screenWidth);
		}

		//! 実画面のピクセル(左下原点)をキャンバスのy(左上原点, 下向き)へ.
		public int convertFromActualScreenY(int y)
		{
			// Flips y so it counts down from the top; on a 720-high canvas from a 1080-high
			// screen, pixel 270 maps to 720 - 180 = 540.
			return height - (int)((long)y * height / screenHeight);
		}

		//! ビューポート(0..1, 左下原点)をキャンバスのxへ.
		public int convertFromViewportX(float x)
		{
			return (int)(x * width);
		}

		public int convertFromViewportY(float y)
		{
			return (int)((1f - y) * height);
		}
	}
}
