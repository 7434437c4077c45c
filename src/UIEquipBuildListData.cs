/*
 * Holds one row of the equipment build list: its index in the full list, a count, the unique and
 * master item records, and the selection, enable, material and equip flags.
 */
namespace Briletro
{
	public class UIEquipBuildListData
	{
		public int allIndex;

		public int itemCount;

		public UniqueItemData uniqueData;

		public ItemData masterData;

		public bool selected;

		public bool isEnable;

		public bool isMaterial;

		public UIItemListData.EquipType equipType;

		public UIEquipBuildListData(int allIndex, UniqueItemData uniqueItemData, ItemData itemData)
		{
			this.allIndex = allIndex;
			uniqueData = uniqueItemData;
			masterData = itemData;
		}
	}
}
