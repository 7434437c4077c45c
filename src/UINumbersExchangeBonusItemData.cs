/*
 * Plain data for one exchange bonus: threshold, effect type, value, reached flag.
 */
using UnityEngine;

namespace Briletro
{
    public class UINumbersExchangeBonusItemData
    {
        public int amountCondition;
        public NumbersBonusEffectType bonusType;
        public int value;
        public bool isReach;
    }
}
