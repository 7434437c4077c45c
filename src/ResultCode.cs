namespace Briletro
{
	/// <summary>処理結果のコード</summary>
	public enum ResultCode
	{
		/// <summary>成功</summary>
		Success,
		/// <summary>失敗</summary>
		Failed,
		/// <summary>アクセス権がない</summary>
		UnauthorizedAccess,
	} // enum ResultCode
} // namespace Briletro
