namespace Briletro
{
	/// <summary>
	/// 月額コース商品の1件
	/// </summary>
	public class SubscriptionShopData : IdData
	{
		public string productId;
	}
}
