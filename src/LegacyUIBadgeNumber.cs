using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 数字のバッジ: a round plate with a count on it, set beside an icon (e.g. the unreceived
	/// presents). Plate and text are children of one object, so they move, fade and hide together.
	/// </summary>
	public class LegacyUIBadgeNumber : LegacyUIObjectBase
	{
		private const float Size = 32.0f;

		private LegacyUIRawImage _baseImage;
		private CustomText _text;

		public LegacyUIBadgeNumber(Transform parent, LegacyUICreator uiCreator) : base(parent, "BadgeNumber")
		{
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_baseImage.SetParent(gameObject.transform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(UIResource.getResource(UIPreset.GetCommonTexture()));
			_baseImage.SetSize(Size, Size);

			_text = uiCreator.CreateText();
			_text.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_text.alignment = TextAnchor.MiddleCenter;
			_text.transform.SetParent(gameObject.transform, false);
			_text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_text.SetFontSize(20);
			_text.rectTransform.sizeDelta = new Vector2(Size, Size);
			SetSize(Size, Size);
		}

		public void SetText(string text)
		{
			_text.text = text;
		}

		public void SetColor(Color color)
		{
			_baseImage.SetColor(color);
		}

		public void SetAlphaColor(float alpha)
		{
			_baseImage.SetAlphaColor(alpha);
			Color c = _text.color;
			c.a = alpha;
			_text.color = c;
		}
	}
}
