namespace Briletro
{
	/// <summary>
	/// ナンバーズの当選桁種別: how many digits of a numbers ticket match, counted from the end.
	/// </summary>
	public enum NumbersMatchDigitType : byte
	{
		NotMatch = 0,
		One = 1,
		Two = 2,
		Three = 3,
		Four = 4,
	}
}
