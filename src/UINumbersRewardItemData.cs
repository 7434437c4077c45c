/*
 * Plain data for one exchangeable reward: item, counts, reward kind, icon type and digit match
 * type.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// 交換可能報酬用Data
    /// </summary>
    public class UINumbersRewardItemData
    {
        // アイテム
        public ItemData itemData;      // ItemData
        public int stack;
        public int overLimit;
        public int buildup;
        public RewardItemType rewardItemType;
        /// <summary>
        /// Starts at None until a caller assigns an icon type.
        /// </summary>
        public ItemIconType itemIconType = ItemIconType.None;
        public NumbersMatchDigitType digitType;

        public enum RewardItemType
        {
            None,
            Item,
            Gold,
            Gem,
            KariGold,
            CasinoMedal,
        }
    }
}
