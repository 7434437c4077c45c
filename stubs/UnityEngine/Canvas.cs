// Stand-in of the Unity engine, written from the callers in src/: Canvas, CanvasRenderer,
// RectTransformUtility and the text/sprite types the UI uses. A root canvas in a screen-space mode lays its
// RectTransform over the screen (overlay: one unit per pixel at z 0; camera: in front of its camera), so that
// screen points and UI rects can be compared. Nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	[RequireComponent(typeof(RectTransform))]
	public sealed partial class Canvas : Behaviour
	{
		RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		Camera m_Camera;

		public RenderMode renderMode { get => m_RenderMode; set { m_RenderMode = value; ApplyScreenLayout(); } }
		public Camera worldCamera { get => m_Camera; set { m_Camera = value; ApplyScreenLayout(); } }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public bool isRootCanvas => transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null;
		public Canvas rootCanvas
		{
			get
			{
				Canvas root = this;
				for (Transform t = transform.parent; t != null; t = t.parent)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.enabled) root = c;
				}
				return root;
			}
		}

		/// <summary>Lays every root screen-space canvas over the screen (the player loop does it once a frame).</summary>
		public static void ForceUpdateCanvases()
		{
			foreach (Object o in FindObjectsOfType(typeof(Canvas)))
			{
				var c = (Canvas)o;
				if (c.isRootCanvas) c.ApplyScreenLayout();
			}
		}

		internal void ApplyScreenLayout()
		{
			if (gameObject == null || !isRootCanvas || m_RenderMode == RenderMode.WorldSpace) return;
			var rt = (RectTransform)transform;
			float sf = scaleFactor > 0f ? scaleFactor : 1f;
			rt.m_anchorMin = rt.m_anchorMax = Vector2.zero;
			rt.m_pivot = new Vector2(0.5f, 0.5f);
			rt.m_sizeDelta = new Vector2(Screen.width / sf, Screen.height / sf);
			if (m_RenderMode == RenderMode.ScreenSpaceCamera && m_Camera != null)
			{
				Transform cam = m_Camera.transform;
				float worldPerPixel = m_Camera.orthographic
					? 2f * m_Camera.orthographicSize / m_Camera.pixelHeight
					: 2f * planeDistance * Mathf.Tan(m_Camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / m_Camera.pixelHeight;
				rt.rotation = cam.rotation;
				rt.position = cam.position + cam.forward * planeDistance;
				rt.localScale = Vector3.one * (worldPerPixel * sf);
			}
			else
			{
				rt.m_localRotation = Quaternion.identity;
				rt.localScale = Vector3.one * sf;
				rt.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
			}
		}
	}

	public sealed partial class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public void SetColor(Color color) { m_Color = color; }
		public Color GetColor() => m_Color;
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		public float GetAlpha() => m_Color.a;
		public bool cull { get; set; }
		/// <summary>
		/// Does nothing, unlike Unity, where Clear removes the renderer's mesh and materials.
		/// </summary>
		public void Clear() {}
	}

	public partial struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector2 uv0;
		public Vector2 uv1;
		public static UIVertex simpleVert = new UIVertex { position = Vector3.zero, normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f), color = new Color32(255, 255, 255, 255) };
	}

	/// <summary>Text layout cache of a Text; the stand-in lays out nothing.</summary>
	public sealed partial class TextGenerator
	{
		public void Invalidate() {}
		public int lineCount { get; internal set; }
		public int characterCount { get; internal set; }
	}

	public sealed partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		/// <summary>
		/// The centre is always at the origin, whatever the pivot, unlike Unity, whose sprite
		/// bounds shift with the pivot.
		/// </summary>
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		/// <summary>
		/// The pivot is stored exactly as passed, so Sprite.pivot stays normalized here, while
		/// Unity takes a normalized pivot in Create but reports Sprite.pivot in pixels.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
	}

	public static partial class RectTransformUtility
	{
		/// <summary>Where a screen point's ray (from the camera, or straight into the screen without one) meets the rect's plane.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(ray.direction, normal);
			if (Math.Abs(denom) < 1e-6f) return false;
			float t = Vector3.Dot(rect.position - ray.origin, normal) / denom;
			worldPoint = ray.GetPoint(t);
			return true;
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 world)) return false;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => RectangleContainsScreenPoint(rect, screenPoint, null);
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			if (!ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local)) return false;
			Rect r = rect.rect;
			return local.x >= r.xMin && local.x <= r.xMax && local.y >= r.yMin && local.y <= r.yMax;
		}

		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : new Vector2(worldPoint.x, worldPoint.y);
		/// <summary>
		/// Returns the point unchanged even when canvas.pixelPerfect is set, unlike Unity, which
		/// snaps it to whole pixels on a pixel-perfect canvas.
		/// </summary>
		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) => point;
		/// <summary>
		/// Likewise returns the rect as it is, with no pixel snapping for a pixel-perfect canvas.
		/// </summary>
		public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) => rectTransform.rect;
	}
}
