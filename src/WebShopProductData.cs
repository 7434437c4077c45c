namespace Briletro
{
	/// <summary>
	/// Webショップの商品一件 (as the goods web API lists them): its store product id, its shown
	/// name, and whether it is held back (a product reserved for the login bonus that was bought).
	/// </summary>
	public class WebShopProductData
	{
		public string productIdString;
		public string name;
		public bool NeedsSuspend;
	}
}
