namespace Briletro
{
	/// <summary>
	/// One row of the skill level-up materials: the currency (isZell) or a material item, with
	/// the count needed and the count held.
	/// </summary>
	public class UISkillLevelUpMaterialData
	{
		//! 通貨の行か.
		public bool isZell;
		//! 素材アイテム (通貨の行は null).
		public ItemData itemData;
		//! 必要数.
		public int needNum;
		//! 所持数.
		public int haveNum;
	}
}
