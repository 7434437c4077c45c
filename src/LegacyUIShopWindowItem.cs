using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// ショップの一列 (LegacyUICourseShopWindow): up to three products side by side, one
	/// ShopItemButton each (a null entry leaves its place empty). A press hands back the product
	/// under it.
	/// </summary>
	public class LegacyUIShopWindowItem : LegacyUITableViewItemBase
	{
		public ShopItemButton[] ShopItemButton;

		private Message _shopMessage;
		private SaveData _saveData;

		public LegacyUIShopWindowItem(RectTransform parent, WebShopProductData[] dataList, Message shopMessage, SaveData saveData, LegacyUICreator uiCreator) : base(parent)
		{
			_shopMessage = shopMessage;
			_saveData = saveData;
			SetSize(504f, 232f);
			ShopItemButton = new ShopItemButton[dataList.Length];
			for (int i = 0; i < dataList.Length; i++)
			{
				if (dataList[i] == null)
				{
					continue;
				}
				ShopItemButton[i] = new ShopItemButton(rectTransform, dataList[i], uiCreator);
				ShopItemButton[i].SetPosition((i - 1) * (Briletro.ShopItemButton.Width + 8f), 0f);
			}
		}

		public void Update()
		{
		}

		//! 押された商品 (無ければ null).
		public WebShopProductData GetPushedButtonFlag(PointerEventData e)
		{
			foreach (ShopItemButton button in ShopItemButton)
			{
				if (button != null && button.Contains(e))
				{
					return button.GoodsData;
				}
			}
			return null;
		}

		public void Release()
		{
			foreach (ShopItemButton button in ShopItemButton)
			{
				if (button != null)
				{
					button.Release();
				}
			}
			Object.Destroy(gameObject);
		}
	}
}
