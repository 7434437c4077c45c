namespace Briletro
{
	/// <summary>ファイルのシークを行う位置を示す列挙型</summary>
	public enum FileSeek
	{
		/// <summary>ファイルの先頭</summary>
		Begin,
		/// <summary>ファイルの現在位置</summary>
		Current,
		/// <summary>ファイルの末尾</summary>
		End,
	} // enum FileSeek
} // namespace Briletro
