namespace Briletro
{
	/// <summary>
	/// Why the store did not complete a purchase.
	/// </summary>
	public enum StorePurchaseFailureReason
	{
		PurchasingUnavailable,		// 課金サービスが使えない
		ProductUnavailable,			// 商品がない
		UserCancelled,				// ユーザーが取り消した
		ExistingPurchasePending,	// 前の購入が未完了
		Unknown,
	}
}
