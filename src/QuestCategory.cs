namespace Briletro
{
	/// <summary>
	/// Category of a quest operation (QuestOperationEvent), read as a byte; the files name no
	/// value.
	/// </summary>
	public enum QuestCategory : byte
	{
	}
}
