namespace Briletro
{
	/// <summary>
	/// ジェムショップの商品: a store product id and the gems it gives.
	/// </summary>
	public class GemShopData : IdData
	{
		public string productId;
		public int num;
		public int price;
		public string name;
		public int iconId;
		public int bannerId;
		public int informationId;
	}
}
