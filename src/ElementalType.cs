namespace Briletro
{
	/// <summary>
	/// 属性 (of items and skills); the four basic elements in the order of AlstCardElementalType,
	/// then the two special ones.
	/// </summary>
	public enum ElementalType
	{
		None = 0,		// 無
		Fire,			// 火
		Water,			// 水
		Earth,			// 土
		Wind,			// 風
		PrimaMateria,	// プリマテリア
		Ether,			// エーテル
	}
}
