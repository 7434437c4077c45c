using UnityEngine;

namespace Briletro
{
    public enum AdvertisingResult
    {
        /// <summary>
        /// Explicit numbers let stored or received results keep their meaning if entries are
        /// reordered.
        /// </summary>
        NONE = 0,		/*なし*/
        GACHA = 1,		/*ガチャ*/
        GEM = 2,		/*クリスタル*/
        CHANGE = 3,		/*交換*/
        GOODS = 4,		/*アイテム*/
        PRESENT = 5,		/*プレゼント*/
    }
}
