namespace Briletro
{
    /// <summary>
    /// Webshop種別.
    /// </summary>
    public enum WebShopType
    {
        /// <summary>
        /// Gacha.
        /// </summary>
        Gacha,

        /// <summary>
        /// Shop.
        /// </summary>
        Shop,

        /// <summary>
        /// Change.
        /// </summary>
        Change,

        /// <summary>
        /// Gem購入.
        /// </summary>
        GemShop,
    }
}
