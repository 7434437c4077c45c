namespace Briletro
{
    /// <summary>
    /// アルスカード抽選結果
    /// </summary>
    public enum AlstLotteryResult : byte
    {
        /// <summary>
        /// Byte values sent from the server, so codes must remain fixed.
        /// </summary>
        Success = 0,                // 成功
        Failure = 1,                // 失敗

        NotFoundLotteryId = 2,      // 抽選IDが見つからない
        HaveNotCost = 3,			// 費用を払えない
        GetLotteryNumber = 4,		// 番号の取得に失敗
    }
}
