namespace Briletro
{
	/// <summary>
	/// Result of a quest operation (QuestOperationEvent), read as a byte; the files name no value.
	/// </summary>
	public enum OperationResult : byte
	{
	}
}
