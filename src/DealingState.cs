namespace Briletro
{
	/// <summary>
	/// Step of a trade between two players, as the server reports it (DealingStateEvent) and the
	/// client sends it back (SendDealingProgress). Items are offered only in ItemChoice.
	/// </summary>
	public enum DealingState : byte
	{
		None = 0,
		ItemChoice = 1,
		Cancel = 2,
	}
}
