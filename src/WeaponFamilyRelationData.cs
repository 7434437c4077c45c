namespace Briletro
{
	/// <summary>
	/// 武器系統に含まれるカテゴリ1件
	/// </summary>
	public class WeaponFamilyRelationData : IdData
	{
		public ItemCategory itemCategory;
	}
}
