namespace Briletro
{
	/// <summary>ファイルの入出力を行うデバイスの列挙型</summary>
	public enum FileDevice
	{
		/// <summary>ディスクから読み込む場合に指定します。</summary>
		Disc,
		/// <summary>メディアから読み込む場合に指定します。</summary>
		Media,
		/// <summary>HDDから読み込む場合に指定します。</summary>
		HDD,
		/// <summary>ホストマシンから読み込む場合に指定します。</summary>
		Host,
		/// <summary>ストリームを使用する場合に指定します。</summary>
		Stream,
	} // enum FileDevice
} // namespace Briletro
