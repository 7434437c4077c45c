namespace Briletro
{
	/// <summary>フレンドのリストレスポンス時に使用</summary>
	/// <remarks>リストレスポンス時はkeyに対し、次の値が入っている想定で処理を行う</remarks>
	public enum FriendCollectionHeaderOperationCode : byte
	{
		/// <summary>フォローページ付随情報のKey</summary>
		FollowPageNum	= 1,
		
		/// <summary>フォローリスト</summary>
		FollowList		= 2,

		/// <summary>フォロワーページ付随情報のKey</summary>
		FollowerPageNum	= 3,

		/// <summary>フォロワーリスト</summary>
		FollowerList	= 4,
	} // enum FriendCollectionHeaderOperationCode
} // namespace Briletro
