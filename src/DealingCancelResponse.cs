namespace Briletro
{
	/// <summary>
	/// Why a trade was cancelled (DealingStateEvent); the server's number is kept as it is.
	/// </summary>
	public enum DealingCancelResponse
	{
		None = 0,
	}
}
