/*
 * Relays Unity EventSystem pointer callbacks from a GameObject to an ICanvasPartsButtonListener,
 * which CanvasPartsButton provides. The base component forwards press, release, enter, exit and
 * click. The draggable subclass adds drag and end-drag, so objects that need no dragging can skip
 * the drag handlers. setListener must be called before any event arrives, because each handler
 * calls the listener directly.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro {

	public class CanvasPartsButtonComponent : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
		// マウス、タッチのコールバックを受け取るのは他に移譲する
		protected ICanvasPartsButtonListener listener;



		/// <summary>
		/// Replaces any earlier listener, so only the most recently set listener receives events.
		/// </summary>
		public void setListener(ICanvasPartsButtonListener _listener) {
			listener = _listener;
		}

		#region IPointerOutされた時
		public void OnPointerExit(PointerEventData eventData) {
			listener.OnPointerExit(eventData);
		}

		#endregion

		#region IPointerInされた時
		public void OnPointerEnter(PointerEventData eventData) {
			listener.OnPointerEnter(eventData);
		}

		#endregion

		#region IPointerUpされた時
		public void OnPointerUp(PointerEventData eventData) {
			listener.OnPointerUp(eventData);
		}
		#endregion

		#region IPointerDownされた時
		public void OnPointerDown(PointerEventData eventData) {
			listener.OnPointerDown(eventData);
		}
		#endregion
		

		#region IPointerClick
		
		public void OnPointerClick (PointerEventData eventData) {
			listener.OnPointerClick(eventData);
		}
		#endregion

	}


	// Drag可能なコンポーネント。一切指定しない場合の最適化用にDragHandlerのコンポーネントを分ける
	public class CanvasPartsButtonDraggableComponent : CanvasPartsButtonComponent, IEventSystemHandler, IDragHandler, IEndDragHandler {

		#region IPointerドラッグされた時
		/// <summary>
		/// Called for each pointer move during a drag; the listener recomputes the offset from the
		/// press position every time.
		/// </summary>
		public void OnDrag(PointerEventData eventData) {
			listener.OnPointerDrag(eventData);
		}

		#endregion
		
		#region IPointerドラッグ離した時
		public void OnEndDrag(PointerEventData eventData) {
			listener.OnPointerEndDrag(eventData);
		}

		#endregion



	}


}
