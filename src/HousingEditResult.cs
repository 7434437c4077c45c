namespace Briletro
{
	/// <summary>
	/// Result of a room create, delete, replace or edit fix, read as a byte; the files name no
	/// value.
	/// </summary>
	public enum HousingEditResult : byte
	{
	}
}
