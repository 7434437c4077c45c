using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 限界突破の表示 (UI版): an item's limit break count as "current / max"; SetLimitBreak(0, 0)
	/// hides it (the item has no limit break).
	/// </summary>
	public class UILimitBreak
	{
		private CustomText _text;

		public UILimitBreak(RectTransform parent)
		{
			_text = GlobalData.CreateClipRectText();
			_text.rectTransform.SetParent(parent, false);
			_text.rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
			_text.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_text.SetFontSize(20);
		}

		public void SetLimitBreak(int current, int max)
		{
			_text.gameObject.SetActive(max > 0);
			_text.text = current + "/" + max;
		}

		public void SetPosition(float x, float y)
		{
			_text.rectTransform.anchoredPosition = new Vector2(x, y);
		}

		public void Release()
		{
			if (_text != null)
			{
				Object.Destroy(_text.gameObject);
				_text = null;
			}
		}
	}
}
