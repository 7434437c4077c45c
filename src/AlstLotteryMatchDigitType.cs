namespace Briletro
{
    /// <summary>
    /// 当選桁種別
    /// <remarks>
    /// 抽選用の文字列に対して、末尾から何桁合っているかが設定される
    /// </remarks>
    /// </summary>
    public enum AlstLotteryMatchDigitType : byte
    {
        /// <summary>
        /// The value equals the number of trailing digits matched, for example a match on the last
        /// 3 characters gives Three.
        /// </summary>
        One = 1,       // 1桁
        Two = 2,       // 2桁
        Three = 3,     // 3桁
        Four = 4,      // 4桁
        Five = 5,      // 5桁
        Six = 6,       // 6桁
        Seven = 7,     // 7桁
        Eight = 8,     // 8桁

        /// <summary>
        /// NotMatch is 101, well outside the 1 to 8 digit range, so it cannot be mistaken for a
        /// digit count.
        /// </summary>
        NotMatch = 101 // 不一致
    }
}
