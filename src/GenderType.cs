namespace Briletro
{
	/// <summary> 性別 </summary>
	/// <remarks>マルチ周りで使用</remarks>
	public enum GenderType
	{
		/// <summary> 不明 </summary>
		Unknown = -1,
		/// <summary> 男 </summary>
		Male = 0,
		/// <summary> 女 </summary>
		Female = 1,
		/// <summary> Max値 </summary>
		Max = 2,
	} // enum GenderType
} // namespace Briletro
