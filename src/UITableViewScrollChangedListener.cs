using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// LegacyUITableViewのスクロール位置が変わった時に知らせを受けるもの.
	/// </summary>
	public interface UITableViewScrollChangedListener
	{
		//! 正規化したスクロール位置(縦は1が上端, 横は0が左端).
		void OnScrollChanged(Vector2 pos);
	}
}
