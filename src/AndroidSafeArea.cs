/*
 * Reads Unity's screen safe area and hands its rectangle back through four out values.
 */
using UnityEngine;

namespace Briletro
{
	//===============================================================
	//! Android向けセーフエリア取得.
	//===============================================================
	public static class AndroidSafeArea
	{
		//! @brief 画面のうち切り欠きなどを除いた領域を取得 (pixels, origin bottom left).
		public static void GetSafeAreaImpl(out float x, out float y, out float width, out float height)
		{
			// Screen.safeArea is read once, so all four values come from the same rectangle.
			Rect safeArea = Screen.safeArea;
			x = safeArea.x;
			y = safeArea.y;
			width = safeArea.width;
			height = safeArea.height;
		}
	}
}
