namespace Briletro
{
	/// <summary>
	/// Treasure hunt operation; sent as a byte (TreasureHuntReq) and answered in TreasureHuntEvent.
	/// </summary>
	public enum TreasureHuntOperationCode : byte
	{
		GetTreasure,
		GetTreasureTradeParam,
	}
}
