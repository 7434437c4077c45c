namespace Briletro
{
	/// <summary>ファイルを閉じた時に呼ばれるコールバック</summary>
	public delegate void FileCloseCallback( Result result );
} // namespace Briletro
