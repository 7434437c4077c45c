namespace Briletro
{
	/// <summary>同じキューの同時発音数を超えた時の扱い</summary>
	public enum SoundCueControlType
	{
		/// <summary>後から鳴らしたものを優先（古いものを止める）</summary>
		PreferLast,
	} // enum SoundCueControlType
} // namespace Briletro
