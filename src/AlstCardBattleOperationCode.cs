/*
 * Operation codes for card battle messages, numbered 1 to 13 with no gaps and no zero member, so
 * default(AlstCardBattleOperationCode) matches no named code.
 */
namespace Briletro
{
    /// <summary>
    /// アルスカード対戦用オペレーションコード定義
    /// </summary>
    public enum AlstCardBattleOperationCode
    {
        SendBattleInvite                = 1,    // 対戦要求送信
        ReceiveBattleInviteInfo         = 2,    // 対戦要求受信情報
        BattleInviteResult              = 3,    // 対戦申込結果
        DeckSelection                   = 4,    // デッキ選択
        CardSelection                   = 5,    // カード選択
        BattleJudg                      = 6,    // 対戦判定
        Reward                          = 7,    // 報酬
        Retry                           = 8,    // リトライ
        /// <summary>
        /// Codes 9 to 13 carry card data updates and exit, following the battle flow codes 1 to 8.
        /// </summary>
        ReceiveCardDeck                 = 9,    // カードデッキ受信
        ReceiveCardList                 = 10,   // カードリスト受信
        Exit                            = 11,   // 退出
        UpdateCardInventory             = 12,   // カード所持状態の通知
        UpdateCardDeck                  = 13,   // カードデッキの通知
    }
}
