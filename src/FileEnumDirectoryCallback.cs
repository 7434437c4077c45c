namespace Briletro
{
	/// <summary>ディレクトリを列挙する時に項目ごとに呼ばれるコールバック</summary>
	public delegate void FileEnumDirectoryCallback( System.IO.FileSystemInfo info, object param );
} // namespace Briletro
