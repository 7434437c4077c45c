namespace Briletro
{
	/// <summary>
	/// Result of a treasure hunt operation (TreasureHuntEvent).
	/// </summary>
	public enum TreasureHuntOperationResult : byte
	{
		Success,
		Failure,
		ItemNotFound,
		BagIsFull,
	}
}
