/*
 * Passes each pointer event on a row part to its LegacyUITableView: press and release carry the
 * row's viewIndex, while drag begin, move and end go without it, so a drag that starts on a row
 * moves the table.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// LegacyUITableViewの表示部品に付けて, 押した・離した・引っ張ったをテーブルに渡す.
	/// </summary>
	public class LegacyUITableViewCell : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>
		/// Both fields must be set before events arrive, because tableView is used unchecked.
		/// </summary>
		public LegacyUITableView tableView;
		public int viewIndex;

		public void OnPointerDown(PointerEventData e)
		{
			tableView.OnItemPointerDown(e, viewIndex);
		}

		public void OnPointerUp(PointerEventData e)
		{
			tableView.OnItemPointerUp(e, viewIndex);
		}

		public void OnBeginDrag(PointerEventData e)
		{
			tableView.OnBeginDrag(e);
		}

		public void OnDrag(PointerEventData e)
		{
			tableView.OnDrag(e);
		}

		public void OnEndDrag(PointerEventData e)
		{
			tableView.OnEndDrag(e);
		}
	}
}
