namespace Briletro
{
	/// <summary>
	/// Result of the payment check, as the server answers it. No caller names a value yet.
	/// </summary>
	public enum PaymentCheckCode
	{
	}
}
