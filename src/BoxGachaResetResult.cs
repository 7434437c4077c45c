namespace Briletro
{
	/// <summary>
	/// ボックスガチャのリセット結果 (BoxGachaResetEvent.Result, a byte from the server).
	/// </summary>
	public enum BoxGachaResetResult : byte
	{
		Success = 0,
		Failure = 1,
	}
}
