using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// 賢者の石屋　支払い通貨カテゴリ
    /// </summary>
    public enum AlchemyStoneShopMoneyCategory
    {
        /*カリゴールド*/
        KariGold = 1,
        /*プレイヤーイイネ*/
        Like = 2,
    }
}
