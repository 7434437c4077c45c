/*
 * Shows a text over a nine-patch background and reveals it a few characters per update. setText
 * stores the whole string and clears what is shown, then each updateNormal grows drawCount by
 * DRAW_COUNT_PER_UPDATE until the whole string is shown. locateObjects sizes the background to the
 * window and the text area to the window less the frame margin on each side; setSize, setPosition,
 * setFrameWidthHeight and createObjects all call it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 背景(四隅を伸ばさない画像)の上に文を出す窓. 文は一文字ずつ出る(resetDrawCountで最初から).
	/// 自動改行しない時は, 背景の幅を文の幅に合わせられる(resizeBackGroundFitToTextSize).
	/// </summary>
	public class UIMessageWindow : UIBase
	{
		//! 一回の更新で出す文字の数.
		private const int DRAW_COUNT_PER_UPDATE = 2;

		private UIWrapImage uiImageBack;
		private UIWrapText uiText;
		private string text = string.Empty;
		private int drawCount;
		private float frameWidth;
		private float frameHeight;
		private int minWidth;
		private int minHeight;
		private bool autoReturn = true;

		public UIMessageWindow(UICanvas _uiCanvas) : base(_uiCanvas)
		{
			uiImageBack = new UIWrapImage(_uiCanvas, UICanvas.PARTS_TYPE.NINE_PATCH);
			uiText = new UIWrapText(_uiCanvas);
			uiText.setAnchor(UIAnchor.POSX.CENTER, UIAnchor.POSY.CENTER);
		}

		protected override void createObjects()
		{
			addOptionalUIAndInstantiate(uiImageBack);
			addOptionalUIAndInstantiate(uiText);
			locateObjects();
		}

		public void setBackGround(Object image)
		{
			uiImageBack.setImage(image);
		}

		public void setBackGroundUV(int _x, int _y, int _width, int _height)
		{
			uiImageBack.setUVPixel(_x, _y, _width, _height);
		}

		public void setBorder(float l, float t, float r, float b)
		{
			uiImageBack.setNinePatchBorder(l, t, r, b);
		}

		public void setTextColor(Color color)
		{
			uiText.setColor(color);
		}

		//! 背景の縁から文までの余白.
		public void setFrameWidthHeight(float _frameWidth, float _frameHeight)
		{
			frameWidth = _frameWidth;
			frameHeight = _frameHeight;
			locateObjects();
		}

		public void setMinSize(int _minWidth, int _minHeight)
		{
			minWidth = _minWidth;
			// Takes effect only at the next setSize; the current size is not changed here.
			minHeight = _minHeight;
		}

		//! 文を窓の幅で折り返すか.
		public void setAutoReturn(bool flag)
		{
			autoReturn = flag;
		}

		public override void setSize(int _width, int _height)
		{
			// The minimum is applied per axis: with setMinSize(200, 80), setSize(120, 100) gives
			// 200 by 100.
			base.setSize(Mathf.Max(_width, minWidth), Mathf.Max(_height, minHeight));
			locateObjects();
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			locateObjects();
		}

		public override void setAlphaColor(float alpha)
		{
			uiImageBack.setAlphaColor(alpha);
			uiText.setAlphaColor(alpha);
		}

		public int getLeftX()
		{
			// Integer division: with x 100 and width 301, the left edge is -50 and the right edge
			// 250.
			return x - width / 2;
		}

		public int getRightX()
		{
			return x + width / 2;
		}

		//! 文を替えて最初の文字から出し直す.
		public void setText(string _text)
		{
			text = _text ?? string.Empty;
			resetDrawCount();
		}

		public void resetDrawCount()
		{
			drawCount = 0;
			uiText.setText(string.Empty);
		}

		//! 自動改行しない時, 背景の幅を文の幅(と余白)に合わせる.
		public void resizeBackGroundFitToTextSize()
		{
			if (autoReturn) {
				return;
			}
			// Measures with the full text, then puts back only the part revealed so far, so
			// fitting does not skip the reveal. A text 300 wide with frameWidth 16 gives a width
			// of 332; the height is kept, and setSize still applies the minimum.
			uiText.setText(text);
			int fitWidth = uiText.getTextWidth() + (int)(frameWidth * 2f);
			uiText.setText(text.Substring(0, drawCount));
			setSize(fitWidth, height);
		}

		protected override void updateNormal()
		{
			if (drawCount < text.Length) {
				// Capped at the text length: a 5-character text shows 2, 4, then 5 characters over
				// three updates.
				drawCount = Mathf.Min(drawCount + DRAW_COUNT_PER_UPDATE, text.Length);
				uiText.setText(text.Substring(0, drawCount));
			}
		}

		private void locateObjects()
		{
			uiImageBack.setSize(width, height);
			uiImageBack.setPosition(x, y);
			// Clamped at zero, so a frame wider than the window gives an empty text area instead
			// of a negative size.
			uiText.setSize(Mathf.Max(width - (int)(frameWidth * 2f), 0), Mathf.Max(height - (int)(frameHeight * 2f), 0));
			uiText.setPosition(x, y);
		}
	}
}
