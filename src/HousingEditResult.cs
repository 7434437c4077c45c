namespace Briletro
{
	/// <summary>
	/// Result of a room create, delete, replace or edit fix, read as a byte; 0 is done, any
	/// other value refused.
	/// </summary>
	public enum HousingEditResult : byte
	{
		Success = 0,
	}
}
