/*
 * An invisible hit area that hands only drag moves to its gesture recognizer. Begin and end are
 * accepted but do nothing, and moves are dropped while interaction is off or no gesture is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// 見えない当たり. 引っ張り(ドラッグ)を受けて, 付いているジェスチャー(LegacyUIGestureRecognizer)に渡す.
	/// </summary>
	public class LegacyUIView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		private bool userInteractionEnabled = true;
		private LegacyUIGestureRecognizer gesture;

		public void SetGesture(LegacyUIGestureRecognizer _gesture)
		{
			gesture = _gesture;
		}

		public void SetBoxColliderSize(Vector2 size)
		{
			((RectTransform)transform).sizeDelta = size;
			// If the object has a collider, it is sized to match the rect so hits fit the layout.
			BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();
			if (boxCollider != null) {
				boxCollider.size = size;
			}
		}

		public void SetUserInteractionEnabled(bool enable)
		{
			userInteractionEnabled = enable;
		}

		public void OnBeginDrag(PointerEventData e)
		{
		}

		public void OnDrag(PointerEventData e)
		{
			if (userInteractionEnabled && gesture != null) {
				gesture.OnDrag(e);
			}
		}

		public void OnEndDrag(PointerEventData e)
		{
		}
	}
}
