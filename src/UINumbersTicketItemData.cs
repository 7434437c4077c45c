/*
 * Plain data for one numbers ticket built from a CasinoNumbersParameter.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ナンバーズチケット一つのデータ
    /// </summary>
    public class UINumbersTicketItemData
    {
        public byte[] number;
        public int heldTimes;

        public UINumbersTicketItemData(CasinoNumbersParameter numbers)
        {
            // Shares the source array without copying, so digit changes show in both.
            number = numbers.number;
            heldTimes = 0;
        }
    }
}
