namespace Briletro
{
	/// <summary>
	/// フレンド一覧の並び順
	/// </summary>
	public enum FriendListSortType
	{
		/// <summary>フォローした順（新→旧）</summary>
		InOutDateDesc = 0,
		/// <summary>最新ログインの順（新→旧）</summary>
		LastMsgDateDesc = 1,
		/// <summary>最大値</summary>
		Max = 2,
	} // enum FriendListSortType
} // namespace Briletro
