using System;

namespace Briletro {
    public enum AlstCardBattleRule
    {
        /// <summary>
        /// None and Num bound the real rules 1 to 6; Num can act as a loop limit or array size.
        /// </summary>
        None    = 0,    // なし

        Open    = 1,    // オープン
        Close   = 2,    // クローズ
        Random  = 3,    // ランダム
        Order   = 4,    // オーダー
        Reverse = 5,    // リバース
        Swap    = 6,    // スワップ

        Num     = 7,
    }
}
