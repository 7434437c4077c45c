namespace Briletro
{
	/// <summary>
	/// ショップバナーの種別 (shop_banner master's bannerCategory): the web shop page a banner opens,
	/// in WebShopType's order.
	/// </summary>
	public enum ShopBannerCategory
	{
		Gacha,
		Shop,
		Change,
		GemShop,
	}
}
