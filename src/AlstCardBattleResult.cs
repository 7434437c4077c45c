namespace Briletro {
	/// <summary>
	/// アルスカード対戦結果
	/// </summary>
    public enum AlstCardBattleResult    
    {
        /// <summary>
        /// Success is 0 and Failure is 1, and the later values follow in order, so new results must
        /// be appended at the end.
        /// </summary>
        Success = 0,          // 成功
        Failure,              // 失敗

        NoResponse,           // 応答なし

        NoHaveDeck,           // デッキを所持していない
        NotSelectedDeckNumber,// デッキ選択していない
        NotSelectedCardNumber,// カード選択していない

        TargetOtherBattle,    // 対象が別の対戦に行っている
        TargetNoHaveDeck,     // 対象がデッキを所持していない

        BattleCancel,         // 対戦がキャンセルされた
    }
}
