namespace Briletro
{
	/// <summary>
	/// ボックスガチャを引いた結果 (BoxGachaItemGetEvent.Result, a byte from the server).
	/// </summary>
	public enum BoxGachaItemGetResult : byte
	{
		Success = 0,
		Failure = 1,
		HaveNotCostItem = 2,	// 費用が足りない
		EmptyGachaBox = 3,		// 箱が空
		ItemBagOrStorageFull = 4,	// バッグか倉庫が一杯
	}
}
