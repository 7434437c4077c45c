/*
 * Declares seven pointer handlers, one each for enter, exit, down, up, drag, end-drag and click.
 * Each takes Unity's PointerEventData.
 */
using UnityEngine.EventSystems;

namespace Briletro
{
	public interface ICanvasPartsButtonListener
	{
		void OnPointerEnter(PointerEventData e);

		void OnPointerExit(PointerEventData e);

		void OnPointerDown(PointerEventData e);

		void OnPointerUp(PointerEventData e);

		void OnPointerDrag(PointerEventData e);

		void OnPointerEndDrag(PointerEventData e);

		void OnPointerClick(PointerEventData e);
	}
}
