/*
 * A table row holding one button that covers the whole 504 by 224 row and shows the product's
 * name. A press is tested against the button's rectangle and answers with the product.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// ショップのお知らせ旗 (一行に一つ): the product whose information page opens when it is pressed.
	/// </summary>
	public class LegacyUIShopWindowItemBanner : LegacyUITableViewItemBase
	{
		public WebShopProductData productData;
		private LegacyUIRawImageButton _button;

		public LegacyUIShopWindowItemBanner(RectTransform parent, WebShopProductData productData, LegacyUICreator uiCreator) : base(parent)
		{
			this.productData = productData;
			SetSize(504f, 224f);
			_button = new LegacyUIRawImageButton(uiCreator);
			_button.gameObject.name = "ShopBanner";
			_button.SetParent(rectTransform);
			_button.SetSize(504f, 224f);
			_button.SetColliderSize(504f, 224f);
			_button.SetText(productData.name);
		}

		public void Update()
		{
		}

		public WebShopProductData GetPushedButtonFlag(PointerEventData e)
		{
			// Tests the point with the press's camera and returns the product only when the point
			// falls inside the button.
			return _button.GetTransform().RectangleContainsScreenPoint(e.position, e.pressEventCamera) ? productData : null;
		}

		public void Release()
		{
			_button.Destroy();
			Object.Destroy(gameObject);
		}
	}
}
