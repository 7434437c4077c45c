namespace Briletro
{
	/// <summary>ファイルを開いた時に呼ばれるコールバック</summary>
	public delegate void FileOpenCallback( Result result );
} // namespace Briletro
