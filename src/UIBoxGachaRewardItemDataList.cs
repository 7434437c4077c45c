using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// ボックスガチャの景品一覧の行: each prize of the current box with what is left of it.
	/// </summary>
	public class UIBoxGachaRewardItemDataList
	{
		public class Item
		{
			public BoxGachaItemData boxGachaItem;
			public ItemData itemData;	// null for a zell prize
			public int stack;			// 残り
			public int maxStack;
		}

		public List<Item> items = new List<Item>();

		public void Load(UIBoxGachaData boxGachaData, MasterDatas masterDatas)
		{
			items.Clear();
			BoxGachaItemStateParameter[] states = boxGachaData.boxGachaItemList.ItemStateList;
			for (int i = 0; i < states.Length; i++)
			{
				BoxGachaItemData lineupItem = boxGachaData.boxGachaLineup.GetByUniqueId(states[i].gachaItemMstId);
				if (lineupItem == null)
				{
					continue;
				}
				Item item = new Item();
				item.boxGachaItem = lineupItem;
				item.itemData = lineupItem.itemId != 0 ? masterDatas.masterItemData.GetById(lineupItem.itemId) : null;
				item.stack = states[i].Stack;
				item.maxStack = states[i].MaxStack;
				items.Add(item);
			}
		}
	}
}
