namespace Briletro
{
	/// <summary>フレンドの処理結果</summary>
	public enum FriendResponse
	{
		/// <summary>サーバーからの応答を待っています。</summary>
		ResponseWaiting = 0,
		/// <summary>成功しました。</summary>
		Success = 1,
		/// <summary>原因不明のエラーが発生しました。</summary>
		UndefinedError = 2,
		/// <summary>パートナが存在しません。</summary>
		PartnerIsNotExisting = 3,
		/// <summary>不正なパートナIDが入力されました。</summary>
		InvalidPartnetId = 4,
		/// <summary>不正なフレンドIDが入力されました。</summary>
		InvalidFriendId = 5,
		/// <summary>他クライアントからの操作により、状態が変更されています。</summary>
		SameStateDesignation = 6,
		/// <summary>状態指定が不正。</summary>
		ImpossibleState = 7,
		/// <summary>現在、同じ操作が処理中です。</summary>
		AccessIsBusy = 8,
		/// <summary>すでに、申請していて、申請中のフレンドです。</summary>
		AlreadyRegistered = 9,
		/// <summary>不正なメッセージが入力されました。</summary>
		InvalidMessage = 10,
		/// <summary>フレンドではないため会話ができません。</summary>
		NoEstablishment = 11,
		/// <summary>スタンプが見つかりませんでした。</summary>
		NotFoundStamp = 12,
		/// <summary>回数の上限に達しました。</summary>
		ReachLimit = 13,
		/// <summary>ブロックされています。</summary>
		Block = 14,
	} // enum FriendResponse
} // namespace Briletro
