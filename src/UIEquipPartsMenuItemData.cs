namespace Briletro
{
	/// <summary>
	/// 装備部位メニューの1部位: the part and the item in it (null when empty).
	/// </summary>
	public class UIEquipPartsMenuItemData
	{
		public int equipIndex;
		public UniqueItemData uniqueItemData;
		public ItemData itemData;
	}
}
