namespace Briletro
{
    /// <summary>
    /// 家具配置パーツ種別.
    /// </summary>
    public enum HousingRoomPartsType : byte
    {
        /// <summary>
        /// 床.
        /// </summary>
        Floor,

        /// <summary>
        /// 壁.
        /// </summary>
        Wall,

        /// <summary>
        /// 天井.
        /// </summary>
        Ceiling,

        /// <summary>
        /// 背面風景.
        /// </summary>
        Landscape,
    }
}
