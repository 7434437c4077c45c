/*
 * Pairs a main item category with a sub category as one data record.
 */
namespace Briletro
{
	/// <summary>
	/// 組み合わせ1件
	/// </summary>
	public class ComplexWeaponFamilyData : IdData
	{
		public ItemCategory mainCategory;
		public ItemCategory subCategory;
	}
}
