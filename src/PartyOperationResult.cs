namespace Briletro
{
	/// <summary>
	/// Result of a party invite, join or leave, read as a byte; the files name no value.
	/// </summary>
	public enum PartyOperationResult : byte
	{
	}
}
