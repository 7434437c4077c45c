namespace Briletro
{
    /// <summary>
    /// 日記の並び順種別
    /// <remarks>
    /// ソートボタンのテキストのインデックスにもなっているので変更時は注意
    /// </remarks>
    /// </summary>
    public enum AlbumSortType
    {
        /// <summary>
        /// IdAsc and IdDesc are 0 and 1 and index the sort button text, so order matters; None (-1)
        /// is outside that range.
        /// </summary>
        None = -1,
        IdAsc,      // ID昇順
        IdDesc,		// ID降順
        Max,
    }
}
