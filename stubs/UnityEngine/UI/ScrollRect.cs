// Stand-in of the Unity engine, written from the callers in src/: ScrollRect (its MovementType), RectMask2D (clips
// raycast hits to its rect) and GraphicRaycaster (finds the graphics under a screen point, topmost first).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public partial class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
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
		/// The active raycast-target Graphics under a screen point, inside every RectMask2D above them; sorted
		/// topmost first (canvas sortingOrder, then draw order).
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
			for (; t != null; t = t.parent)
			{
				RectMask2D mask = t.GetComponent<RectMask2D>();
				if (mask != null && mask.isActiveAndEnabled && !RectTransformUtility.RectangleContainsScreenPoint((RectTransform)t, screenPoint, cam)) return false;
			}
			return true;
		}
	}
}
