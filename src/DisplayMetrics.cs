/*
 * Screen size in pixels, filled from Screen.width and Screen.height by
 * DeviceInfo.GetDisplayMetrics.
 */
namespace Briletro
{
	//===============================================================
	//! 画面の大きさ.
	//===============================================================
	public struct DisplayMetrics
	{
		public int width;		//! 幅.
		public int height;		//! 高さ.
	}
}
