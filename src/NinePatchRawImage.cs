using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 四隅を伸ばさずに描く画像. 伸ばさない四辺の幅と, 中央を描くかを持つ.
	/// </summary>
	public class NinePatchRawImage : RawImage
	{
		//! 左, 上, 右, 下.
		public Vector4 border;
		public bool fillCenter = true;

		public void SetBorder(float left, float top, float right, float bottom)
		{
			border = new Vector4(left, top, right, bottom);
		}

		public void SetFillCenter(bool fill)
		{
			fillCenter = fill;
		}
	}
}
