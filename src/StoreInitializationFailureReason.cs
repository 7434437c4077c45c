namespace Briletro
{
	/// <summary>
	/// Why the store could not be set up.
	/// </summary>
	public enum StoreInitializationFailureReason
	{
		PurchasingUnavailable,	// 課金サービスが使えない
	}
}
