namespace Briletro
{
	/// <summary>
	/// Why a revive came out as it did (RespawnEvent), read as a packed int; the files name no
	/// value.
	/// </summary>
	public enum ReviveResponseCode
	{
	}
}
