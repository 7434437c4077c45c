namespace Briletro
{
	/// <summary>
	/// スキルの対象範囲.
	/// </summary>
	public enum SelectType
	{
		EnemySingle = 0,	// 敵単体
		EnemyOverall,		// 敵全体
		FriendMy,			// 自分
		FriendPartner,		// パートナー
		FriendOverall,		// 味方全体
		Overall,			// 全体
	}
}
