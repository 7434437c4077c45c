namespace Briletro
{
	/// <summary>ファイルを読み込んだ時に呼ばれるコールバック</summary>
	public delegate void FileReadCallback( long read, Result result );
} // namespace Briletro
