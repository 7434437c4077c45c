using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// LegacyUITableViewから知らせを受けるもの.
	/// </summary>
	public interface LegacyUITableViewListener
	{
		//! viewIndex番目の表示部品に, 全体のallIndex番目のデータを表示させる.
		void UpdateItem(int viewIndex, int allIndex);
		//! viewIndex番目の表示部品が押された.
		void OnPointerDown(PointerEventData e, int viewIndex);
		//! viewIndex番目の表示部品が離された.
		void OnPointerUp(PointerEventData e, int viewIndex);
	}
}
