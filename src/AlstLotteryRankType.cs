namespace Briletro
{
    /// <summary>
    /// 当選ランク
    /// </summary>
    public enum AlstLotteryRankType : byte
    {
        /// <summary>
        /// Rank numbers run 1 to 8 to mirror the digit-match values, while the participation prize
        /// sits apart at 101.
        /// </summary>
        First = 1,  // 1等
        Second,     // 2等
        Third,      // 3等
        Fourth,     // 4等
        Fifth,      // 5等
        Sixth,      // 6等
        Seventh,    // 7等
        Eighth,     // 8等

        ParticipationAward = 101,      // 参加賞
    }
}
