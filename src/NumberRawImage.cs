/*
 * A RawImage that holds the settings for drawing a number from a digit atlas. Its setters keep the
 * rect's width at one glyph's width times the digit count.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 数字の画像(0から9が横に並んだアトラス)で数を描く. baseUVが「0」の左上, baseSizeが一文字の大きさ(ピクセル).
	/// </summary>
	public class NumberRawImage : RawImage
	{
		public Vector2 baseUV;
		public Vector2 baseSize;
		public int value;
		public int digit = 1;
		public bool zeroPadding;
		public NumberRawImageAnchor numberAnchor = NumberRawImageAnchor.Center;

		public void SetBaseUV(Vector2 uv)
		{
			baseUV = uv;
		}

		public void SetBaseSize(Vector2 size)
		{
			baseSize = size;
			// Call order does not matter: this setter uses the current digit count, and SetDigit
			// uses the current glyph size.
			rectTransform.sizeDelta = new Vector2(size.x * digit, size.y);
		}

		public void SetValue(int _value)
		{
			value = _value;
		}

		public void SetDigit(int _digit)
		{
			// The digit count is kept at 1 or more; SetDigit(3) with a 20x30 glyph gives a 60x30
			// rect, and SetDigit(0) gives 20x30.
			digit = Mathf.Max(_digit, 1);
			rectTransform.sizeDelta = new Vector2(baseSize.x * digit, baseSize.y);
		}

		public void SetZeroPadding(bool b)
		{
			zeroPadding = b;
		}

		public void SetAnchor(NumberRawImageAnchor anchor)
		{
			numberAnchor = anchor;
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}
	}
}
