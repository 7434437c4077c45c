namespace Briletro
{
	/// <summary>
	/// Operation codes with explicit values from 1 to 4; the numbers must stay as they are for both
	/// sides of the exchange to agree.
	/// </summary>
	public enum GroupBattleOperationCode : int
	{
		/// <summary>ポイント表示</summary>
		GroupBattlePoint = 1,
		/// <summary>ランキング</summary>
		GetRanking = 2,
		/// <summary>開始/終了時間</summary>
		GroupBattleStartTimeInfo = 3,
		/// <summary>グループマップへサーバーが移動させる</summary>
		JumpGroupBattleMap = 4,
	} // enum GroupBattleOperationCode
} // namespace Briletro
