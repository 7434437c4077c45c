namespace Briletro
{
	/// <summary>
	/// Quest operation a request asks for (QuestOperationReq) and its reply answers
	/// (QuestOperationEvent), as a byte.
	/// </summary>
	public enum QuestOperation : byte
	{
		Offer = 1,
		Cancel = 2,
	}
}
