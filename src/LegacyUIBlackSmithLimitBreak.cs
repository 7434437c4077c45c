using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// An item's limit break count as "current / max"; SetLimitBreak(0, 0) hides it (no limit
	/// break for this item).
	/// </summary>
	public class LegacyUIBlackSmithLimitBreak
	{
		private CustomText _text;

		public void CreateObject(Transform parent, LegacyUICreator uiCreator)
		{
			_text = uiCreator.CreateText();
			_text.rectTransform.SetParent(parent, false);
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
	}
}
