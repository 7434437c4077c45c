namespace Briletro
{
    /// <summary>
    /// パフォーマンスモード時の足場の制御点
    /// </summary>
    public enum ActionEventControlPoint
    {
        /// <summary>
        /// Without explicit values Foot is 0 and Hip is 1, so adding entries before these shifts
        /// stored values.
        /// </summary>
        Foot,   // 足
        Hip,    // 腰
    }
}
