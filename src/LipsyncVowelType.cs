namespace Briletro
{
	/// <summary>口の形（母音）</summary>
	public enum LipsyncVowelType
	{
		A,
		I,
		U,
		E,
		O,
		N,
		Invalid = 255,
	} // enum LipsyncVowelType
} // namespace Briletro
