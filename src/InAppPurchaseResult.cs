/*
 * Holds the flags and result codes that make up an in-app purchase outcome, with no behavior.
 */
namespace Briletro{
	public class InAppPurchaseResult
	{
		public bool WaitRegister;
		public bool RegisterSuccess;
		public bool SealStore;
		public ReceiptResultCode receipt_result_code;
		public BillingResultCode result_code;
		public PaymentCheckCode payment_check_code;
		public PaymentCode payment_code;
	}

}
