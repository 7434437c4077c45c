namespace Briletro
{
	/// <summary>
	/// Why the server refused a trade (DealingRefusalEvent); the server's number is kept as it is.
	/// </summary>
	public enum DealingResponse
	{
		None = 0,
	}
}
