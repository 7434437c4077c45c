namespace Briletro
{
    /// <summary>
    /// 対戦申込情報
    /// </summary>
    public struct AlstCardBattleInviteInfo
    {
        /// <summary>
        /// Pairs the inviting character with the chosen rule for one battle request.
        /// </summary>
        public int                  characterID;       // キャラID
        public AlstCardBattleRule   gameRule;          // ゲームルール
    }
}
