namespace Briletro
{
	/// <summary>
	/// One product of the store with its price; while a purchase of it is open, also the
	/// transaction, receipt and signature of that purchase.
	/// </summary>
	public class StoreProductData
	{
		public string productId;
		public string isoCurrencyCode;
		public decimal localizedPrice;
		public string transactionId;
		public string receipt;
		public string signature;
	}
}
