namespace Briletro
{
    /// <summary>
    /// アルスカード属性
    /// </summary>
    public enum AlstCardElementalType
    {
        /// <summary>
        /// None is 0, so an uninitialized value reads as having no element.
        /// </summary>
        None = 0,   // 属性なし
        Fire,       // 火属性
        Water,      // 水属性
        Earth,      // 土属性
        Wind,       // 風属性
    }
}
