using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// レベル表示 (UI版): an item's level and its maximum as "Lv now / max". The level is shown in
	/// its maximum form (the MAX label) when it has reached the top, and the maximum is marked when
	/// it is the limit after every limit break.
	/// </summary>
	public class UILevel
	{
		private CustomText _levelText;
		private CustomText _maxLevelText;
		private FieldMessageResource _message;

		public void Init(RectTransform parent, FieldMessageResource message)
		{
			_message = message;
			_levelText = createText(parent);
			_maxLevelText = createText(parent);
		}

		private CustomText createText(RectTransform parent)
		{
			CustomText text = GlobalData.CreateClipRectText();
			text.rectTransform.SetParent(parent, false);
			text.rectTransform.SetAnchor(RectTransformAnchor.CenterRight);
			text.alignment = TextAnchor.MiddleLeft;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			text.SetFontSize(22);
			text.rectTransform.sizeDelta = new Vector2(100f, 24f);
			return text;
		}

		public void LocateObjects(float x, float y)
		{
			_levelText.rectTransform.anchoredPosition = new Vector2(x - 170f, y);
			_maxLevelText.rectTransform.anchoredPosition = new Vector2(x - 70f, y);
		}

		public void SetLvImage(int level)
		{
			SetLvImage(level, false);
		}

		public void SetLvImage(int level, bool isMax)
		{
			_levelText.text = isMax ? "Lv MAX" : "Lv " + level;
		}

		public void SetMaxLvImage(int maxLevel, bool maxLimit)
		{
			_maxLevelText.text = "/ " + maxLevel;
			_maxLevelText.color = maxLimit ? UIGlobal.IMAGE_COLOR_RED : UIGlobal.NORMAL_TEXT_COLOR_BLACK;
		}
	}
}
