namespace Briletro
{
	/// <summary>
	/// アイテムマスタの1件
	/// </summary>
	public class ItemData : IdData
	{
		public string name;
		public string explanation;
		public ItemCategory itemCategory;
		public int rareRank;
		public int maleEquipDisplayId;
		public int femaleEquipDisplayId;
		//! スタック上限
		public int stackMax;
		public int gainExp;
		public int equipLevelupId;
	}
}
