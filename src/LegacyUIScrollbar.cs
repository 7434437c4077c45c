/*
 * Draws a scrollbar from two nine-patch images, a bar and a knob parented to the bar. The knob is
 * placed from the last view length, content length and scroll position given. Every setter that
 * changes one of these, or the bar size, recomputes the knob, so the setters may be called in any
 * order.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// スクロール領域の横に置く棒. 見える長さと中身の長さの比でつまみの長さが, スクロールした量でつまみの位置が決まる.
	/// </summary>
	public class LegacyUIScrollbar
	{
		public enum ScrollDirection
		{
			Vertical,
			Horizontal,
		}

		/// <summary>
		/// The knob never gets shorter than this, or than the bar itself if the bar is shorter.
		/// </summary>
		private const float MinKnobLength = 16f;

		private ScrollDirection direction;
		private LegacyUIRawImage barImage;
		private LegacyUIRawImage knobImage;
		private float viewLength;
		private float contentLength;
		private float scrollPosition;

		public LegacyUIScrollbar(Transform parent, ScrollDirection _direction) : this(parent, _direction, null)
		{
		}

		public LegacyUIScrollbar(Transform parent, ScrollDirection _direction, LegacyUICreator uiCreator)
		{
			direction = _direction;
			Object resource = UIResource.getResource(UIPreset.GetCommonTexture());
			barImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			barImage.GetRectTransform().gameObject.name = "Scrollbar";
			barImage.SetParent(parent);
			barImage.SetImage(resource);
			barImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK_2);
			knobImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			knobImage.GetRectTransform().gameObject.name = "Knob";
			knobImage.SetParent(barImage.GetRectTransform());
			knobImage.SetImage(resource);
			knobImage.SetColor(UIGlobal.IMAGE_COLOR_GLAY);
		}

		//! 見た目を新しい画面の組(UIPreset)の色にする.
		public void SetImproveImage()
		{
			barImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			knobImage.SetColor(UIGlobal.IMAGE_COLOR_WHITE);
		}

		public void SetSize(float width, float height)
		{
			barImage.SetSize(width, height);
			locateKnob();
		}

		public Vector2 GetSize()
		{
			return barImage.GetSize();
		}

		public void SetPosition(float x, float y)
		{
			barImage.SetPosition(x, y);
		}

		public void SetActive(bool active)
		{
			barImage.SetActive(active);
		}

		//! 見える長さと中身の長さ.
		public void SetScrollAreaSize(float view, float content)
		{
			viewLength = view;
			contentLength = content;
			locateKnob();
		}

		//! スクロールした量(中身の位置).
		public void SetScrollPosition(float position)
		{
			scrollPosition = position;
			locateKnob();
		}

		public void Destroy()
		{
			// The knob is a child of the bar, so destroying the bar removes both.
			barImage.Destroy();
		}

		private void locateKnob()
		{
			Vector2 barSize = barImage.GetSize();
			float barLength = direction == ScrollDirection.Vertical ? barSize.y : barSize.x;
			float range = contentLength - viewLength;
			// With no content the knob fills the bar; otherwise it takes the view's share of the
			// content, capped at the whole bar.
			float rate = contentLength > 0f ? Mathf.Clamp01(viewLength / contentLength) : 1f;
			float knobLength = Mathf.Max(barLength * rate, Mathf.Min(MinKnobLength, barLength));
			// The sign of the position is dropped, and when there is nothing to scroll the knob
			// rests at the start.
			float moveRate = range > 0f ? Mathf.Clamp01(Mathf.Abs(scrollPosition) / range) : 0f;
			// For example, bar 200, view 300 and content 1200 give a knob of 50 and a range of
			// 900; position 450 gives offset 0 (the middle), 900 gives 75 and 0 gives -75.
			float offset = (barLength - knobLength) * (moveRate - 0.5f);
			if (direction == ScrollDirection.Vertical) {
				knobImage.SetSize(barSize.x, knobLength);
				// The vertical offset is negated because UI y grows upward, so a growing scroll
				// amount moves the knob down.
				knobImage.SetPosition(0f, -offset);
			} else {
				knobImage.SetSize(knobLength, barSize.y);
				knobImage.SetPosition(offset, 0f);
			}
		}
	}
}
