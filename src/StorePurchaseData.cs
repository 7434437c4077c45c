namespace Briletro
{
	/// <summary>
	/// A purchase the store accepted: its transaction, and the receipt and signature to verify.
	/// </summary>
	public class StorePurchaseData
	{
		public string productId;
		public string transactionId;
		public string receipt;
		public string signature;
	}
}
