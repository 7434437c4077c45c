namespace Briletro
{
	/// <summary>ファイルに書き込んだ時に呼ばれるコールバック</summary>
	public delegate void FileWriteCallback( long write, Result result );
} // namespace Briletro
