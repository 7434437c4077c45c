/*
 * Holds the client's copy of storage state. Resize allocates the page array, and SetItem then
 * fills each slot by turning a packet into UniqueItemData; the other Set methods store counts and
 * capacities one at a time. Nothing here checks these values against each other, and the getters
 * return whatever was last stored.
 */
namespace Briletro
{
	/// <summary>
	/// 倉庫: the page of stored items last received, and the capacities the server reported.
	/// </summary>
	public class ItemWarehouse
	{
		//! 表示中のページのアイテム
		private UniqueItemData[] _items = new UniqueItemData[0];
		//! 絞り込み後の件数
		private int _itemCount;
		//! 全件数
		private int _allItemCount;
		private int _maxNum;
		private int _freeMaxNum;
		private int _paidMaxNum;
		private int _paidLimitNum;
		//! 並び順
		private SortItemStorageParameter _sortType;
		//! 絞り込み (0 = なし)
		private int _filterAlchemyMaterial;
		private int _filterWeapon;
		private int _filterProtectors;
		private int _filterOthers;

		public void Resize(int num)
		{
			// Replaces the array with num empty slots and drops any earlier items, so SetItem must
			// come after this call and use an index below num or the write throws.
			_items = new UniqueItemData[num];
		}

		public void SetItem(int index, ItemDataPacketParameter packet)
		{
			UniqueItemData data = new UniqueItemData();
			data.FromPacket(packet);
			_items[index] = data;
		}

		public void SetItemCount(int count)
		{
			_itemCount = count;
		}

		public void SetAllItemCount(int count)
		{
			_allItemCount = count;
		}

		public void SetMaxNum(int num)
		{
			_maxNum = num;
		}

		public void SetFreeMaxNum(int num)
		{
			_freeMaxNum = num;
		}

		public void SetPaidMaxNum(int num)
		{
			_paidMaxNum = num;
		}

		public void SetPaidLimitNum(int num)
		{
			_paidLimitNum = num;
		}

		//! 購入済みの拡張枠
		public int GetPaidCapacity()
		{
			return _paidMaxNum;
		}

		//! 購入できる拡張枠の上限
		public int GetPaidCapacityLimit()
		{
			return _paidLimitNum;
		}

		public SortItemStorageParameter GetSortType()
		{
			return _sortType;
		}

		public int GetFilterAlchemyMaterial()
		{
			return _filterAlchemyMaterial;
		}

		public int GetFilterWeapon()
		{
			return _filterWeapon;
		}

		public int GetFilterProtectors()
		{
			return _filterProtectors;
		}

		public int GetFilterOthers()
		{
			return _filterOthers;
		}
	}
}
