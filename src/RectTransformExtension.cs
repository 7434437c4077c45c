/*
 * Helpers that turn an anchor preset into anchorMin and anchorMax, pass hit tests on to
 * RectTransformUtility, and fit a world-sized object into a canvas area.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// RectTransformの付け位置(RectTransformAnchor)と, 画面の点との当たり.
	/// </summary>
	public static class RectTransformExtension
	{
		//! 親に付ける位置を決める. 基準点(pivot)は中央のまま.
		public static void SetAnchor(this RectTransform rectTransform, RectTransformAnchor anchor)
		{
			Vector2 min;
			Vector2 max;
			switch (anchor) {
			// Point anchors set min equal to max, in parent coordinates from (0,0) bottom-left to
			// (1,1) top-right.
			case RectTransformAnchor.TopLeft: min = max = new Vector2(0f, 1f); break;
			case RectTransformAnchor.Top: min = max = new Vector2(0.5f, 1f); break;
			case RectTransformAnchor.TopRight: min = max = new Vector2(1f, 1f); break;
			case RectTransformAnchor.Left: min = max = new Vector2(0f, 0.5f); break;
			case RectTransformAnchor.Right: min = max = new Vector2(1f, 0.5f); break;
			case RectTransformAnchor.BottomLeft: min = max = new Vector2(0f, 0f); break;
			case RectTransformAnchor.Bottom: min = max = new Vector2(0.5f, 0f); break;
			case RectTransformAnchor.BottomRight: min = max = new Vector2(1f, 0f); break;
			// Stretch cases pull min and max apart so the rect follows its parent's size.
			case RectTransformAnchor.StretchAll: min = new Vector2(0f, 0f); max = new Vector2(1f, 1f); break;
			case RectTransformAnchor.BottomStrech: min = new Vector2(0f, 0f); max = new Vector2(1f, 0f); break;
			// Center, like any unlisted value, lands here.
			default: min = max = new Vector2(0.5f, 0.5f); break;
			}
			rectTransform.anchorMin = min;
			rectTransform.anchorMax = max;
		}

		//! 画面の点(ピクセル)がRectTransformの中にあるか.
		public static bool RectangleContainsScreenPoint(this RectTransform rectTransform, Vector2 screenPoint, Camera camera)
		{
			return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, screenPoint, camera);
		}

		//! ワールドの大きさ(size)が画面上でviewSize(キャンバスの単位)に収まる拡大率.
		public static void ScreenToWorldScale(RectTransform canvasTransform, Camera camera, Vector3 size, Vector2 viewSize, out float scale)
		{
			// size is taken as half extents, so it is doubled, and the 0.0001 floor keeps the
			// division away from zero.
			float worldHeight = Mathf.Max(size.y * 2f, 0.0001f);
			float worldWidth = Mathf.Max(size.x * 2f, 0.0001f);
			Vector3 canvasScale = canvasTransform.lossyScale;
			float sx = viewSize.x * canvasScale.x / worldWidth;
			float sy = viewSize.y * canvasScale.y / worldHeight;
			// The smaller ratio fits both axes: viewSize 100x50, canvas scale 1 and size 10x10
			// give sx 5 and sy 2.5, so scale 2.5.
			scale = Mathf.Min(sx, sy);
		}
	}
}
