namespace Briletro
{
	/// <summary>フレンドなどの候補者が持っているポップアップのボタンタイプ</summary>
	public enum FriendPopupButtonType
	{
		/// <summary>未選択</summary>
		None = -1,

		/// <summary> フォローする </summary>
		Follow,
		/// <summary> フォローをやめる </summary>
		UnFollow,
		/// <summary> ブロックする </summary>
		Block,
		/// <summary> ブロックをやめる </summary>
		UnBlock,
		/// <summary> フレンドとしてパーティーに招待する </summary>
		InviteParty,
		/// <summary> フレンドとしてギルドに招待する </summary>
		InviteGuild,
		/// <summary> トークを開く </summary>
		Talk,
		/// <summary> 挨拶する </summary>
		Like,

	} // enum FriendPopupButtonType	
} // namespace Briletro
