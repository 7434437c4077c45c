namespace Briletro
{
	/// <summary>
	/// Payment result, as the server answers it. No caller names a value yet.
	/// </summary>
	public enum PaymentCode
	{
	}
}
