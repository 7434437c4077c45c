/*
 * Plain data for one exchangeable numbers ticket, built either empty or from a
 * CasinoNumbersParameter.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// 交換可能ナンバーズチケット一つのデータ
    /// </summary>
    public class UINumbersTicketExchangeItemData
    {
        public byte[] number;
        public int heldTimes;
        public bool isHit = false;
        public bool isExchange;
        public bool isHeader = false;
        public NumbersMatchDigitType digitType;

        public UINumbersTicketExchangeItemData() { }

        /// <summary>
        /// Takes only the digits and exchange flag; heldTimes, isHit and digitType keep their
        /// defaults.
        /// </summary>
        public UINumbersTicketExchangeItemData(CasinoNumbersParameter numbers)
        {
            // Copies into a fresh array, so later edits to the source digits leave this ticket
            // unchanged.
            number = new byte[numbers.number.Length];
            for (int i = 0; i < numbers.number.Length; i++)
            {
                number[i] = numbers.number[i];
            }
            isExchange = numbers.isExchange;
        }
    }
}
