namespace Briletro
{
	/// <summary>
	/// Quest operation a reply answers (QuestOperationEvent), read as a byte; the files name no
	/// value.
	/// </summary>
	public enum QuestOperation : byte
	{
	}
}
