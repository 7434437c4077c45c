namespace Briletro
{
	/// <summary>
	/// 属性 (of items and skills); the four basic elements in the order of AlstCardElementalType,
	/// then the two special ones, then 闇, which the recipe filter names.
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
		Dark,			// 闇
	}
}
