namespace Briletro
{
	/// <summary>
	/// Webショップを開く時の最初のページ (sceneDirector.TransitionWebShopMode's second argument), in
	/// WebShopType's order.
	/// </summary>
	public enum WebShopBootType
	{
		Gacha,
		Shop,
		Change,
		GemShop,
	}
}
