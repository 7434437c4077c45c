using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// The room's floor as the editor's camera shows it from above: a tap on it names a cell. The
	/// panel's left edge is the room's x 0, its bottom edge z 0.
	/// </summary>
	public class HousingEditFloorPanel : MonoBehaviour, IPointerClickHandler
	{
		Vector2 _tapRate;
		bool _tapped;

		public void OnPointerClick(PointerEventData e)
		{
			RectTransform rectTransform = (RectTransform)transform;
			Vector2 local;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, e.position, e.pressEventCamera, out local))
			{
				return;
			}
			Rect rect = rectTransform.rect;
			_tapRate = new Vector2((local.x - rect.xMin) / rect.width, (local.y - rect.yMin) / rect.height);
			_tapped = true;
		}

		/// <summary>
		/// Where the last tap fell (0 to 1 across and up the floor) since the last call.
		/// </summary>
		public bool TakeTap(out Vector2 rate)
		{
			rate = _tapRate;
			bool tapped = _tapped;
			_tapped = false;
			return tapped;
		}

		/// <summary>
		/// The floor cell at rate in a room of roomGridPos cells: the middle of a 10 by 10 room
		/// (0.5, 0.5) is cell (5, 0, 5).
		/// </summary>
		public static HousingGridPosition RateToGrid(Vector2 rate, HousingGridPosition roomGridPos)
		{
			int x = Mathf.Clamp(Mathf.FloorToInt(rate.x * roomGridPos.X), 0, roomGridPos.X - 1);
			int z = Mathf.Clamp(Mathf.FloorToInt(rate.y * roomGridPos.Z), 0, roomGridPos.Z - 1);
			return new HousingGridPosition(x, 0, z);
		}
	}
}
