// Stand-in of the Unity engine, written from the callers in src/: ScrollRect (dragging moves the content,
// clamped to the viewport when movementType is Clamped), CanvasScaler, GraphicRaycaster (finds the graphics
// under a screen point, topmost first), Mask and RectMask2D (clip those hits).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public partial class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		public enum ScrollbarVisibility { Permanent, AutoHide, AutoHideAndExpandViewport }
		[Serializable] public partial class ScrollRectEvent : UnityEvent<Vector2> {}

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public MovementType movementType { get; set; } = MovementType.Elastic;
		public float elasticity { get; set; } = 0.1f;
		public bool inertia { get; set; } = true;
		public float decelerationRate { get; set; } = 0.135f;
		public float scrollSensitivity { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		public Scrollbar horizontalScrollbar { get; set; }
		public Scrollbar verticalScrollbar { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		RectTransform viewRect => viewport != null ? viewport : (RectTransform)transform;

		/// <summary>Content rect in the viewport's space.</summary>
		Rect ContentInView()
		{
			Vector3[] c = new Vector3[4];
			content.GetWorldCorners(c);
			Vector3 a = viewRect.InverseTransformPoint(c[0]), b = viewRect.InverseTransformPoint(c[2]);
			return Rect.MinMaxRect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y));
		}

		public Vector2 normalizedPosition
		{
			get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
			set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; }
		}
		public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(value, 0); }
		public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(value, 1); }

		float GetNormalized(int axis)
		{
			if (content == null) return 0f;
			Rect view = viewRect.rect, cont = ContentInView();
			float free = cont.size[axis] - view.size[axis];
			if (free <= 0f) return view.min[axis] > cont.min[axis] ? 1f : 0f;
			return (view.min[axis] - cont.min[axis]) / free;
		}

		void SetNormalized(float value, int axis)
		{
			if (content == null) return;
			Rect view = viewRect.rect, cont = ContentInView();
			float free = cont.size[axis] - view.size[axis];
			float wantedMin = view.min[axis] - value * free;
			float offset = wantedMin - cont.min[axis];
			if (Math.Abs(offset) < 0.01f) return;
			Vector2 p = content.anchoredPosition;
			p[axis] += offset;
			content.anchoredPosition = p;
			onValueChanged.Invoke(normalizedPosition);
		}

		public void StopMovement() { velocity = Vector2.zero; }

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }
		public virtual void OnBeginDrag(PointerEventData eventData) {}
		public virtual void OnEndDrag(PointerEventData eventData) {}
		public virtual void OnScroll(PointerEventData data) => Move(data.scrollDelta * scrollSensitivity);
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			float scale = content != null ? content.lossyScale.x : 1f;
			Move(eventData.delta / (scale != 0f ? scale : 1f));
		}

		void Move(Vector2 delta)
		{
			if (content == null) return;
			if (!horizontal) delta.x = 0f;
			if (!vertical) delta.y = 0f;
			content.anchoredPosition += delta;
			if (movementType == MovementType.Clamped)
			{
				for (int axis = 0; axis < 2; axis++)
				{
					Rect view = viewRect.rect, cont = ContentInView();
					float fix = 0f;
					if (cont.size[axis] <= view.size[axis]) fix = view.min[axis] - cont.min[axis];
					else if (cont.min[axis] > view.min[axis]) fix = view.min[axis] - cont.min[axis];
					else if (cont.max[axis] < view.max[axis]) fix = view.max[axis] - cont.max[axis];
					Vector2 p = content.anchoredPosition;
					p[axis] += fix;
					content.anchoredPosition = p;
				}
			}
			onValueChanged.Invoke(normalizedPosition);
		}
	}

	public partial class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

		public ScaleMode uiScaleMode { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public ScreenMatchMode screenMatchMode { get; set; }
		public float matchWidthOrHeight { get; set; }
		public float referencePixelsPerUnit { get; set; } = 100f;

		internal float ComputeScaleFactor()
		{
			if (uiScaleMode != ScaleMode.ScaleWithScreenSize) return scaleFactor;
			float w = Screen.width / referenceResolution.x, h = Screen.height / referenceResolution.y;
			switch (screenMatchMode)
			{
				case ScreenMatchMode.Expand: return Math.Min(w, h);
				case ScreenMatchMode.Shrink: return Math.Max(w, h);
				default:
					float log = Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), matchWidthOrHeight);
					return Mathf.Pow(2f, log);
			}
		}
	}

	public partial class Mask : UIBehaviour
	{
		public bool showMaskGraphic { get; set; } = true;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public partial class RectMask2D : UIBehaviour
	{
		public RectTransform rectTransform => transform as RectTransform;
	}

	[RequireComponent(typeof(Canvas))]
	public partial class GraphicRaycaster : UIBehaviour
	{
		public bool ignoreReversedGraphics { get; set; } = true;

		/// <summary>Hierarchy draw order of a graphic within its root canvas (-1 when not under one).</summary>
		internal static int DepthOf(Graphic g)
		{
			Canvas c = g.canvas;
			if (c == null) return -1;
			int n = 0;
			return Walk(c.rootCanvas.transform, g.transform, ref n) ? n : -1;
		}

		static bool Walk(Transform t, Transform target, ref int n)
		{
			if (t == target) return true;
			n++;
			foreach (Transform child in t.m_children)
				if (Walk(child, target, ref n)) return true;
			return false;
		}

		/// <summary>
		/// The active raycast-target Graphics under a screen point, inside every Mask/RectMask2D above them and not
		/// behind a CanvasGroup that blocks no raycasts; sorted topmost first (canvas sortingOrder, then draw order).
		/// </summary>
		internal static List<RaycastResult> RaycastScreen(Vector2 screenPoint)
		{
			Canvas.ForceUpdateCanvases();
			var hits = new List<RaycastResult>();
			foreach (Object o in FindObjectsOfType(typeof(Graphic)))
			{
				var g = (Graphic)o;
				if (!g.raycastTarget || !g.isActiveAndEnabled || g.rectTransform == null) continue;
				Canvas canvas = g.canvas;
				if (canvas == null) continue;
				Canvas root = canvas.rootCanvas;
				Camera cam = root.renderMode == RenderMode.ScreenSpaceOverlay ? null : root.worldCamera;
				if (!RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, screenPoint, cam)) continue;
				if (!PassesParents(g.transform, screenPoint, cam)) continue;
				RectTransformUtility.ScreenPointToWorldPointInRectangle(g.rectTransform, screenPoint, cam, out Vector3 world);
				hits.Add(new RaycastResult { gameObject = g.gameObject, depth = DepthOf(g), sortingOrder = root.sortingOrder, screenPosition = screenPoint, worldPosition = world });
			}
			hits.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
			return hits;
		}

		static bool PassesParents(Transform t, Vector2 screenPoint, Camera cam)
		{
			bool groupsDone = false;
			for (; t != null; t = t.parent)
			{
				foreach (Component c in t.gameObject.m_components)
				{
					if (c.m_destroyed) continue;
					if ((c is Mask || c is RectMask2D) && ((Behaviour)c).isActiveAndEnabled
						&& !RectTransformUtility.RectangleContainsScreenPoint((RectTransform)t, screenPoint, cam)) return false;
					if (!groupsDone && c is CanvasGroup g && g.enabled)
					{
						if (!g.blocksRaycasts) return false;
						if (g.ignoreParentGroups) groupsDone = true;
					}
				}
			}
			return true;
		}
	}
}
