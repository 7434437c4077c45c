using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// The room book's other items: a card with a title, a name and an explanation
	/// (ContentItem), and a scroll bar beside the layout grid (ScrollBar).
	/// </summary>
	public static class LegacyUIRoomingViewItemMisc
	{
		public class ContentItem : LegacyUIRoomingViewItem
		{
			enum TextId
			{
				Title,
				Name,
				Explain,
				Max,
			}

			/// <summary>
			/// A card of width by height: its background, the title on the left of the top
			/// line, the name on the right of it, the explanation below.
			/// </summary>
			public ContentItem(RectTransform parent, float width, float height, LegacyUICreator uiCreator)
				: base(parent)
			{
				SetSize(width, height);
				var background = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
				background.SetColor(ScrollBar.BackColor);
				background.SetSize(width, height);

				var texts = new CustomText[(int)TextId.Max];
				for (int i = 0; i < texts.Length; i++)
				{
					CustomText text = uiCreator.CreateClipRectText();
					text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
					text.SetFontSize(22);
					text.rectTransform.sizeDelta = new Vector2(width * 0.5f, height * 0.5f);
					texts[i] = text;
				}
				texts[(int)TextId.Title].alignment = TextAnchor.MiddleLeft;
				texts[(int)TextId.Title].rectTransform.anchoredPosition = new Vector2(-width * 0.25f, height * 0.25f);
				texts[(int)TextId.Name].alignment = TextAnchor.MiddleRight;
				texts[(int)TextId.Name].rectTransform.anchoredPosition = new Vector2(width * 0.25f, height * 0.25f);
				texts[(int)TextId.Explain].alignment = TextAnchor.MiddleLeft;
				texts[(int)TextId.Explain].rectTransform.sizeDelta = new Vector2(width, height * 0.5f);
				texts[(int)TextId.Explain].rectTransform.anchoredPosition = new Vector2(0f, -height * 0.25f);

				CreateObjects(new RoomingUIResource(new LegacyUIRawImage[] { background }, texts));
			}

			/// <summary>
			/// A copy of prev (its size and layout) under parent.
			/// </summary>
			public ContentItem(ContentItem prev, RectTransform parent)
			{
				Duplicate(parent, (GameObject)Object.Instantiate(prev.gameObject));
			}

			public void SetTitle(string text)
			{
				_texts[(int)TextId.Title].text = text;
			}

			public void SetName(string text)
			{
				_texts[(int)TextId.Name].text = text;
			}

			public void SetExplain(string text)
			{
				_texts[(int)TextId.Explain].text = text;
			}
		}

		/// <summary>
		/// A vertical bar of width by length and the thumb on it that shows which part of the
		/// content is in view (turned, it serves as the horizontal one).
		/// </summary>
		public class ScrollBar : LegacyUITableViewItemBase
		{
			public static readonly Color BackColor = new Color(0f, 0f, 0f, 0.5f);

			LegacyUIRawImage _back;
			LegacyUIRawImage _thumb;
			float _length;

			public ScrollBar(RectTransform parent, float width, float length, LegacyUICreator uiCreator)
				: base(parent)
			{
				_length = length;
				SetSize(width, length);
				_back = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
				_back.SetParent(rectTransform);
				_back.SetColor(BackColor);
				_back.SetSize(width, length);
				_thumb = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
				_thumb.SetParent(rectTransform);
				_thumb.SetAnchor(RectTransformAnchor.Top);
				_thumb.SetColor(Color.white);
				_thumb.SetSize(width, length);
			}

			/// <summary>
			/// The content runs from min to max; pos (from min) is where the view starts and
			/// viewSize how much of it shows. The thumb takes the same share of the bar, at the
			/// same place: content 1024, view 360 at 256 gives a thumb of 35% a quarter down.
			/// </summary>
			public void Update(float min, float max, float pos, float viewSize)
			{
				float range = Mathf.Max(max - min, 1f);
				float size = Mathf.Clamp01(viewSize / range) * _length;
				float top = Mathf.Clamp((pos - min) / range * _length, 0f, _length - size);
				_thumb.SetSize(_thumb.GetSize().x, size);
				_thumb.SetPosition(0f, -top - size * 0.5f);
			}
		}
	}
}
