using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// お金の表示 at the top of a menu: the gold, the paid currency (with GemButton, the way to the
	/// shop) and the like points of the inventory, read again each time the screen changes size or
	/// SetMoney is called.
	/// </summary>
	public class UIMoneyHeader
	{
		private Inventory _inventory;
		private GameObject _gameObject;
		private CustomText _text;
		private LegacyUIRawImageButton _gemButton;

		public UIMoneyHeader(Transform parent, LegacyUICreator uiCreator, Inventory inventory)
		{
			_inventory = inventory;
			_gameObject = new GameObject("MoneyHeader");
			RectTransform rectTransform = _gameObject.AddComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			rectTransform.SetAnchor(RectTransformAnchor.TopRight);
			rectTransform.sizeDelta = new Vector2(480f, 40f);
			rectTransform.anchoredPosition = new Vector2(-250f, -25f);

			_text = uiCreator.CreateClipRectText();
			_text.rectTransform.SetParent(rectTransform, false);
			_text.alignment = TextAnchor.MiddleRight;
			_text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_text.SetFontSize(22);
			_text.rectTransform.sizeDelta = new Vector2(360f, 40f);
			_text.rectTransform.anchoredPosition = new Vector2(-60f, 0f);

			_gemButton = new LegacyUIRawImageButton(uiCreator);
			_gemButton.gameObject.name = "GemButton";
			_gemButton.SetParent(rectTransform);
			_gemButton.SetSize(100f, 40f);
			_gemButton.SetColliderSize(100f, 40f);
			_gemButton.SetText("+");
			_gemButton.SetPosition(190f, 0f);
			SetMoney();
		}

		public void SetMoney()
		{
			_text.text = "G " + _inventory.gold.money + "  / " + _inventory.kariGold.money + "  / " + _inventory.likePoint.money;
		}

		public bool GetPushedFlagGem()
		{
			return _gemButton.GetPushedFlag();
		}

		public void SetEnableControl(bool enable)
		{
			_gemButton.SetEnableControl(enable);
		}

		public void TotalizedEnableStatedChanged(bool enable)
		{
			SetEnableControl(enable);
		}

		public void CalledChangedScreenSize()
		{
			SetMoney();
		}

		public void Destroy()
		{
			if (_gameObject != null)
			{
				Object.DestroyImmediate(_gameObject);
				_gameObject = null;
			}
		}
	}
}
