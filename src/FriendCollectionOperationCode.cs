namespace Briletro
{
	/// <summary>フレンドリストのOperationコード</summary>
	public enum FriendCollectionOperationCode : byte
	{
		/// <summary>フォロワーリストの取得</summary>
		GetFollowerList		= 1,
	} // enum FriendCollectionOperationCode
} // namespace Briletro
