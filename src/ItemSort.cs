namespace Briletro
{
	/// <summary>
	/// アイテムの並び替え: CacheBySortType writes each item's key for the order into sortCacheData,
	/// ExecuteItemSort then orders the first itemNum items by that key (ascending or descending as
	/// the sort type says), equal keys by item id and then by unique id, so the order is stable.
	/// Orders by values the item master does not hold yet (power, attack...) keep the id order.
	/// </summary>
	public class ItemSort
	{
		private ItemSortType _sortType = ItemSortType.DefaultAsc;

		public void SetItemSortType(ItemSortType sortType)
		{
			_sortType = sortType;
		}

		public void CacheBySortType(ItemSortType sortType, UniqueItemData[] items, int itemNum, MasterDatas masterDatas, ItemBag bag)
		{
			for (int i = 0; i < itemNum; i++)
			{
				UniqueItemData item = items[i];
				ItemData itemData = item.GetItemData(masterDatas);
				switch (sortType)
				{
				case ItemSortType.ObtainedTimeAsc:
				case ItemSortType.ObtainedTimeDesc:
					item.sortCacheData = (int)(item.obtainedTime / 1000);
					break;
				case ItemSortType.RareRankAsc:
				case ItemSortType.RareRankDesc:
					item.sortCacheData = itemData != null ? itemData.rareRank : 0;
					break;
				case ItemSortType.LimitBreakAsc:
				case ItemSortType.LimitBreakDesc:
					item.sortCacheData = item.overLimit;
					break;
				case ItemSortType.LevelAsc:
				case ItemSortType.LevelDesc:
					item.sortCacheData = item.buildup;
					break;
				default:
					item.sortCacheData = 0;
					break;
				}
			}
		}

		public void ExecuteItemSort(UniqueItemData[] items, int itemNum)
		{
			// Every Asc value is even and its Desc odd.
			bool descending = ((int)_sortType & 1) == 1;
			System.Array.Sort(items, 0, itemNum, System.Collections.Generic.Comparer<UniqueItemData>.Create((a, b) =>
			{
				int result = a.sortCacheData.CompareTo(b.sortCacheData);
				if (result == 0)
				{
					result = a.itemId.CompareTo(b.itemId);
				}
				if (result == 0)
				{
					result = a.uniqueId.CompareTo(b.uniqueId);
				}
				return descending ? -result : result;
			}));
		}
	}
}
