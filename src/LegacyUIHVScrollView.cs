/*
 * Scrolls a content rectangle inside this view by keeping a normalized position and turning it
 * into an offset of the content each time it is set. The content is created on first use and
 * anchored and pivoted at its top left, so offsetting it slides it inside the view. Resizing the
 * content, drags and direct calls all pass through SetScrollPosition, which works out the overflow
 * range again each time. Items and the listener are only stored here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 縦横にスクロールする領域(部屋の配置の格子と定規). 中身の大きさ(SetScrollSize)と見える大きさの差だけ動く.
	/// 位置は正規化した値(0から1). Fixは動かない, Freeは縦横, Vertical/Horizontalはその向きだけ.
	/// </summary>
	public class LegacyUIHVScrollView : MonoBehaviour, IDragHandler
	{
		public enum ScrollDirection
		{
			Fix,
			Free,
			Vertical,
			Horizontal,
		}

		private RectTransform content;
		private LegacyUITableViewListener listener;
		private List<LegacyUIRoomingViewItem> items = new List<LegacyUIRoomingViewItem>();
		private ScrollRect.MovementType movementType = ScrollRect.MovementType.Clamped;
		private Vector2 scrollPosition;
		private bool enableControl = true;

		public ScrollDirection ScrollDirc { get; private set; }

		private RectTransform getContent()
		{
			if (content == null) {
				GameObject obj = new GameObject("Content");
				content = obj.AddComponent<RectTransform>();
				content.SetParent(transform, false);
				content.anchorMin = new Vector2(0f, 1f);
				content.anchorMax = new Vector2(0f, 1f);
				content.pivot = new Vector2(0f, 1f);
			}
			return content;
		}

		public RectTransform GetContentRectTransform()
		{
			return getContent();
		}

		public void SetScrollDirection(ScrollDirection direction)
		{
			ScrollDirc = direction;
		}

		public void SetMovementType(ScrollRect.MovementType type)
		{
			movementType = type;
		}

		public void SetTableViewListener(LegacyUITableViewListener _listener)
		{
			listener = _listener;
		}

		public void SetSize(float width, float height)
		{
			((RectTransform)transform).sizeDelta = new Vector2(width, height);
		}

		public Vector2 GetSize()
		{
			return ((RectTransform)transform).sizeDelta;
		}

		public void SetPosition(float x, float y)
		{
			((RectTransform)transform).anchoredPosition = new Vector2(x, y);
		}

		//! 中身の大きさ.
		public void SetScrollSize(float width, float height)
		{
			getContent().sizeDelta = new Vector2(width, height);
			// The stored position is applied again so the offset fits the new range; e.g. content
			// 1000 wide in a view 500 wide at x 0.5 shifts by -250.
			SetScrollPosition(scrollPosition);
		}

		public Vector2 GetScrollSize()
		{
			return getContent().sizeDelta;
		}

		public void AddItem(LegacyUIRoomingViewItem item)
		{
			items.Add(item);
		}

		public List<LegacyUIRoomingViewItem> GetItems()
		{
			return items;
		}

		public void SetEnableControl(bool enable)
		{
			enableControl = enable;
		}

		public Vector2 GetScrollPosition()
		{
			return scrollPosition;
		}

		//! 正規化した位置(0,0が左上).
		public void SetScrollPosition(Vector2 position)
		{
			// Clamped and Elastic keep the position within 0 to 1; Unrestricted lets it go past
			// either end.
			if (movementType != ScrollRect.MovementType.Unrestricted) {
				position = new Vector2(Mathf.Clamp01(position.x), Mathf.Clamp01(position.y));
			}
			scrollPosition = position;
			// The overflow range is the content size minus the view size, floored at zero. E.g.
			// 800x1200 content in a 512x512 view gives 288x688, so position (0.5, 1) places the
			// content at (-144, 688). Content no larger than the view stays at 0.
			Vector2 range = Vector2.Max(getContent().sizeDelta - GetSize(), Vector2.zero);
			getContent().anchoredPosition = new Vector2(-range.x * position.x, range.y * position.y);
		}

		public void OnDrag(PointerEventData e)
		{
			if (enableControl == false || ScrollDirc == ScrollDirection.Fix) {
				return;
			}
			// The floor is 1 here so the division never meets zero. The x sign is flipped so the
			// content follows the finger: dragging 36 pixels right over a range of 288 lowers x by
			// 0.125.
			Vector2 range = Vector2.Max(getContent().sizeDelta - GetSize(), Vector2.one);
			Vector2 delta = new Vector2(-e.delta.x / range.x, e.delta.y / range.y);
			if (ScrollDirc == ScrollDirection.Vertical) {
				delta.x = 0f;
			} else if (ScrollDirc == ScrollDirection.Horizontal) {
				delta.y = 0f;
			}
			SetScrollPosition(scrollPosition + delta);
		}

		public void Destroy()
		{
			Object.Destroy(gameObject);
		}
	}
}
