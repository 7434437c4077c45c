// Stand-in of the Unity engine: the host's pointer, delivered to the UI as Unity's input module does (enter, down,
// potential drag, up, click, exit through ExecuteEvents). Not a Unity API; the host program (and tests) call it.
//   EngineLoop.Click(go)             press and release on a GameObject, at the screen point of its rect's centre
//   EngineLoop.ClickAt(screenPoint)  the same on the topmost raycast-target Graphic under a screen point
//   EngineLoop.PointerDown(go) / PointerUp()   the two halves, to hold a press across frames
//   EngineLoop.Drag(go, delta)       begin-drag, drag by delta (screen pixels), end-drag
//   EngineLoop.DragHold(go, point, delta)   press at a screen point and drag, held until PointerUp()
//   EngineLoop.rootObjects           the live root GameObjects (to print what the screen shows)
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal static GameObject s_pointerOver;
		static PointerEventData s_press;

		public static GameObject[] rootObjects => GameObject.s_all.FindAll(go => !go.m_destroyed && go.transform.m_parent == null).ToArray();

		/// <summary>The screen point of a UI object's rect centre (or of a 3D object through Camera.main).</summary>
		public static Vector2 ScreenPointOf(GameObject target)
		{
			Canvas.ForceUpdateCanvases();
			if (target.transform is RectTransform rt)
				return RectTransformUtility.WorldToScreenPoint(PointerEventData.CameraOf(target), rt.TransformPoint(rt.rect.center));
			Camera cam = Camera.main;
			return cam != null ? (Vector2)cam.WorldToScreenPoint(target.transform.position) : Vector2.zero;
		}

		/// <summary>Presses and releases the pointer on target; true if a click handler took the click.</summary>
		public static bool Click(GameObject target) => Click(target, ScreenPointOf(target));

		/// <summary>Clicks the topmost UI Graphic under a screen point; returns what was hit (or null).</summary>
		public static GameObject ClickAt(Vector2 screenPoint)
		{
			List<RaycastResult> hits = UI.GraphicRaycaster.RaycastScreen(screenPoint);
			if (hits.Count == 0) return null;
			Click(hits[0].gameObject, screenPoint);
			return hits[0].gameObject;
		}

		static bool Click(GameObject target, Vector2 position)
		{
			PointerDown(target, position);
			return PointerUp();
		}

		public static void PointerDown(GameObject target) => PointerDown(target, ScreenPointOf(target));
		public static void PointerDown(GameObject target, Vector2 position)
		{
			if (s_press != null) PointerUp();
			var data = new PointerEventData(EventSystem.current)
			{
				position = position, pressPosition = position, button = PointerEventData.InputButton.Left,
				eligibleForClick = true, clickTime = Time.unscaledTime, clickCount = 1,
			};
			var hit = new RaycastResult { gameObject = target, screenPosition = position };
			data.pointerCurrentRaycast = hit;
			data.pointerPressRaycast = hit;
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
				data.hovered.Add(t.gameObject);
			}
			data.pointerEnter = target;
			GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
			data.pointerPress = pressed != null ? pressed : ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			data.rawPointerPress = target;
			data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
			if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
			s_pointerOver = target;
			s_press = data;
		}

		/// <summary>Releases the pointer pressed by PointerDown; true if a click handler took the click.</summary>
		public static bool PointerUp()
		{
			PointerEventData data = s_press;
			if (data == null) return false;
			s_press = null;
			GameObject target = data.rawPointerPress;
			ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
			GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			bool clicked = false;
			if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
				clicked = ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
			if (data.dragging && data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
			foreach (GameObject h in data.hovered) ExecuteEvents.Execute(h, data, ExecuteEvents.pointerExitHandler);
			s_pointerOver = null;
			return clicked;
		}

		/// <summary>Presses on target, drags by delta screen pixels (in one move) and releases; no click follows.</summary>
		public static void Drag(GameObject target, Vector2 delta)
		{
			DragHold(target, ScreenPointOf(target), delta);
			PointerUp();
		}

		/// <summary>Presses on target at a screen point and drags by delta; the finger stays down until PointerUp.</summary>
		public static void DragHold(GameObject target, Vector2 position, Vector2 delta)
		{
			PointerDown(target, position);
			PointerEventData data = s_press;
			data.eligibleForClick = false;
			if (data.pointerDrag != null)
			{
				data.dragging = true;
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
				data.position += delta;
				data.delta = delta;
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
			}
		}
	}
}
