namespace Briletro
{
	/// <summary>
	/// 属性 (the elements of ElementalData, plus none)
	/// </summary>
	public enum ElementalType
	{
		None,
		Fire,
		Water,
		Earth,
		Wind,
		Ether,
		PrimaMateria,
	}
}
