namespace Briletro
{
	/// <summary>
	/// Result of a room favourite operation, read as a byte; the files name no value.
	/// </summary>
	public enum HousingFavoriteResult : byte
	{
	}
}
