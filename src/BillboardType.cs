namespace Briletro
{
	/// <summary>ビルボードを対象に向かせる方法</summary>
	public enum BillboardType
	{
		/// <summary>全軸で対象に向く</summary>
		Default,
	} // enum BillboardType
} // namespace Briletro
