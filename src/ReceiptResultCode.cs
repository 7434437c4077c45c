namespace Briletro
{
	/// <summary>
	/// Result of registering a receipt, as the server answers it. No caller names a value yet.
	/// </summary>
	public enum ReceiptResultCode
	{
	}
}
