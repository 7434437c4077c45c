namespace Briletro
{
	/// <summary>
	/// Kind of revive (RespawnEvent), read as a packed int; the files name no value.
	/// </summary>
	public enum ReviveType
	{
	}
}
