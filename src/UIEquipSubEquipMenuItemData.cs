namespace Briletro
{
	/// <summary>
	/// 補助装備メニューの1枠: the slot and the item in it (null when empty).
	/// </summary>
	public class UIEquipSubEquipMenuItemData
	{
		public int index;
		public UniqueItemData uniqueItemData;
		public ItemData itemData;
	}
}
