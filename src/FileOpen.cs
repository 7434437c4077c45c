namespace Briletro
{
	/// <summary>ファイルの開き方を示す列挙型</summary>
	public enum FileOpen
	{
		/// <summary>読み込みアクセスを指定します。</summary>
		Read,
		/// <summary>書き込みアクセスを指定します。</summary>
		Write,
		/// <summary>読み込み/書き込み混合アクセスを指定します。</summary>
		ReadWrite,
	} // enum FileOpen
} // namespace Briletro
