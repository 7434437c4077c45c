namespace Briletro
{
    /// <summary>
    /// アルスカード抽選用オペレーションコード定義
    /// </summary>
    public enum AlstLotteryOperationCode : byte
    {
        /// <summary>
        /// Byte-sized codes exchanged with the server; keep the numbers fixed.
        /// </summary>
        GetLotteryNumberList     = 1,    // 抽選番号リスト受信
        PlayLottery              = 2,    // 抽選実行
    }
}
