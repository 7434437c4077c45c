namespace Briletro
{
	/// <summary>
	/// アイテム一覧の1行: an owned item with its master data, its position in the list's source
	/// (allIndex) and the row's state. itemStack starts as the owned count.
	/// </summary>
	public class UIItemListData
	{
		//! 誰が装備しているか.
		public enum EquipType
		{
			None,
			My,
			Other,
		}

		public int allIndex;
		public UniqueItemData uniqueData;
		public ItemData masterData;
		public int itemStack;
		public bool selected;
		public bool canLockItem;
		public ItemIconType itemIconType;
		public EquipType equipType;

		public UIItemListData(int allIndex, UniqueItemData uniqueItemData, ItemData itemData)
		{
			this.allIndex = allIndex;
			uniqueData = uniqueItemData;
			masterData = itemData;
			itemStack = uniqueItemData.stack;
		}
	}
}
