namespace Briletro
{
	/// <summary>関係状態</summary>
	public enum FriendState : byte
	{
		/// <summary>拒否</summary>
		Refused = 0,
		/// <summary>フレンド</summary>
		Friend = 1,
		/// <summary>フォロワー</summary>
		Follower = 2,
		/// <summary>フォロー</summary>
		Follow = 3,
	} // enum FriendState
} // namespace Briletro
