/*
 * Builds the button for one shop product. It is a 160 by 224 raw image button labelled with the
 * product's name, plus the explanation on a second line when there is one. A separate cost text
 * sits near its bottom edge. Contains hit-tests a press against the button while it is active, and
 * Release destroys the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// ショップの商品一つの釦 (LegacyUIShopWindowItem の一列に三つまで): the product's name, its
	/// explanation and its cost (SetItemCostText: the cost, or why it cannot be bought).
	/// </summary>
	public class ShopItemButton
	{
		public const float Width = 160f;
		public const float Height = 224f;

		public WebShopProductData GoodsData;
		public LegacyUIRawImageButton button;
		private CustomText _costText;

		public ShopItemButton(RectTransform parent, WebShopProductData goodsData, LegacyUICreator uiCreator)
		{
			GoodsData = goodsData;
			button = new LegacyUIRawImageButton(uiCreator);
			button.gameObject.name = "ShopItemButton";
			button.SetParent(parent);
			button.SetSize(Width, Height);
			button.SetColliderSize(Width, Height);
			button.SetFontSize(20);
			// A null or empty explanation adds no line break, so the label is the name alone.
			button.SetText(goodsData.name + (string.IsNullOrEmpty(goodsData.explainText) ? "" : "\n" + goodsData.explainText));
			_costText = uiCreator.CreateClipRectText();
			_costText.rectTransform.SetParent(button.GetTransform(), false);
			_costText.alignment = TextAnchor.MiddleCenter;
			_costText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_costText.SetFontSize(18);
			_costText.rectTransform.sizeDelta = new Vector2(Width, 30f);
			// Here -224 * 0.5 + 20 = -92, so the 30-high cost strip's centre sits 92 below its
			// anchor.
			_costText.rectTransform.anchoredPosition = new Vector2(0f, -Height * 0.5f + 20f);
			SetItemCostText(goodsData.costText);
		}

		public void SetPosition(float x, float y)
		{
			button.SetPosition(x, y);
		}

		public void SetItemCostText(string text)
		{
			_costText.text = text;
		}

		//! 押しが釦の上に来たか.
		public bool Contains(PointerEventData e)
		{
			// A hidden button never counts as pressed, wherever the point falls.
			return button.IsActive() && button.GetTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera);
		}

		public void Release()
		{
			button.Destroy();
		}
	}
}
