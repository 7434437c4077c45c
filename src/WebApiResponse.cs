namespace Briletro
{
	/// <summary>
	/// Result of a web API call that the game server passes on (ItemStorageExtendEvent), read as a
	/// packed int; the files name no value.
	/// </summary>
	public enum WebApiResponse
	{
	}
}
