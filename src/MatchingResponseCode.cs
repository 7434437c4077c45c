namespace Briletro
{
	/// <summary>
	/// Result of a matching (MatchingResultEvent), read as a packed int; the files name no value.
	/// </summary>
	public enum MatchingResponseCode
	{
	}
}
