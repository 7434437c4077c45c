namespace Briletro
{
	/// <summary>ファイルをシークした時に呼ばれるコールバック</summary>
	public delegate void FileSeekCallback( long pos, Result result );
} // namespace Briletro
