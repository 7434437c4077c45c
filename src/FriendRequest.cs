namespace Briletro
{
	/// <summary>フレンドリストの状態</summary>
	public enum FriendRequest
	{
		/// <summary>要求なし</summary>
		NoRequest = 0,
		/// <summary>フレンド登録を行う</summary>
		Attract,
		/// <summary>関係を切断する</summary>
		Relation,
		/// <summary>トークパスワードを使い会話を行う</summary>
		Talk,
		/// <summary>一言文メッセージを拾う</summary>
		Mood,
		/// <summary>未読ログのみ表示</summary>
		UnreadLog,
		/// <summary>未読ログと既読の最新ログの２件を表示</summary>
		PastLog,
	} // enum FriendRequest
} // namespace Briletro
