namespace Briletro {
    /// <summary>
    /// アルスカード対戦色情報
    /// </summary>
    public enum AlstCardBattleColor    
    {
        /// <summary>
        /// None is 0xff rather than following Red, so it cannot collide with later colors and fits
        /// in one byte.
        /// </summary>
        Blue = 0,       // 青
        Red,            // 赤
        None = 0xff,    // なし
    }
}
