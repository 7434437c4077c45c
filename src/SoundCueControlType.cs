namespace Briletro
{
	/// <summary>同じキューの同時発音数を超えた時の扱い</summary>
	public enum SoundCueControlType
	{
		/// <summary>後から鳴らしたものを優先（古いものを止める）</summary>
		PreferLast,
		/// <summary>先に鳴っているものを優先（新しいものは鳴らさない）</summary>
		PreferFirst,
	} // enum SoundCueControlType
} // namespace Briletro
