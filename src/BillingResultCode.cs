namespace Briletro
{
	/// <summary>
	/// Result of the billing registration; the number is shown to the user as the error code.
	/// </summary>
	public enum BillingResultCode
	{
		NoError = 0,
		ReceiptRegisterError,		// 領収書引換エラー
		SubscriptionRegisterError,	// メンバーシップ登録エラー
		ConsumableRegisterError,	// 買い切り商品登録エラー
	}
}
