/*
 * Keeps pointer state from EventSystem callbacks: whether the pointer is pressing, whether it is
 * dragging, and the press and current positions. Clicks from OnPointerClick or from click() are
 * counted, and LateUpdate turns them into pushedFlag one at a time. Two clicks in one frame
 * therefore give two frames with the flag true. Turning push off clears every flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// ボタンの当たり. ポインタのイベント(EventSystem)を受けて, 押した・押している・引っ張っているを記録する.
	/// 押された(クリック)はLateUpdateで確定し, 次のフレームの間だけgetPushedFlagがtrueになる.
	/// </summary>
	public class LegacyUICollider : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, IDragHandler, IEndDragHandler
	{
		private bool enablePush = true;
		private bool enableDrag;

		/// <summary>
		/// Clicks counted but not yet reported through pushedFlag.
		/// </summary>
		private int pendingClickCount;
		private bool pushedFlag;
		private bool pushingFlag;
		private bool draggingFlag;
		private Vector2 pressPosition;
		private Vector2 pointerPosition;

		public void SetSize(float width, float height)
		{
			((RectTransform)transform).sizeDelta = new Vector2(width, height);
		}

		public void setEnablePush(bool enable)
		{
			enablePush = enable;
			if (enable == false) {
				clearPushedStatus();
			}
		}

		public bool getEnablePush()
		{
			return enablePush;
		}

		public void setEnableDrag(bool enable)
		{
			enableDrag = enable;
		}

		//! 押された(クリックされた)フレームか.
		public bool getPushedFlag()
		{
			return pushedFlag;
		}

		public bool getPushingFlag()
		{
			return pushingFlag;
		}

		public bool getDraggingFlag()
		{
			return draggingFlag;
		}

		//! 押した所からの移動(キャンバスの単位, yは下向き).
		public int getDragX()
		{
			// Each position is converted and cast to int before subtracting, so the distance is a
			// difference of two rounded canvas values.
			return UIGlobal.uiScreen.coords.convertFromActualScreenX((int)pointerPosition.x) - UIGlobal.uiScreen.coords.convertFromActualScreenX((int)pressPosition.x);
		}

		public int getDragY()
		{
			return UIGlobal.uiScreen.coords.convertFromActualScreenY((int)pointerPosition.y) - UIGlobal.uiScreen.coords.convertFromActualScreenY((int)pressPosition.y);
		}

		public int getPointerY()
		{
			return UIGlobal.uiScreen.coords.convertFromActualScreenY((int)pointerPosition.y);
		}

		public void clearPushedStatus()
		{
			pendingClickCount = 0;
			pushedFlag = false;
			pushingFlag = false;
			draggingFlag = false;
		}

		//! 押されたことにする(ボタンのonClickから).
		public void click()
		{
			// A click is counted only while push is enabled and the component is active and
			// enabled.
			if (enablePush && isActiveAndEnabled) {
				pendingClickCount++;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// A press while push is disabled leaves pushingFlag false and the positions unchanged.
			if (enablePush == false) {
				return;
			}
			pushingFlag = true;
			pressPosition = eventData.position;
			pointerPosition = eventData.position;
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			// Release clears the flags even while push is disabled.
			pushingFlag = false;
			draggingFlag = false;
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			click();
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (enableDrag == false || enablePush == false) {
				return;
			}
			draggingFlag = true;
			// The press point comes from the event itself, so the distance is measured from where
			// this drag began.
			pressPosition = eventData.pressPosition;
			pointerPosition = eventData.position;
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			draggingFlag = false;
		}

		private void LateUpdate()
		{
			// 一度に一回ずつ押されたことにする
			pushedFlag = pendingClickCount > 0;
			// For example, a count of 2 gives true on two frames (2→1, 1→0), then false.
			if (pendingClickCount > 0) {
				pendingClickCount--;
			}
		}
	}
}
