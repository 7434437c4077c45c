/*
 * Stores one item unique id per equipment slot and resolves those ids to item data. Lookups go
 * through an item bag, optionally together with a character inventory. An id of 0 marks an empty
 * slot, and every lookup returns null for it before touching the bag.
 */
namespace Briletro
{
	/// <summary>
	/// 装備データ
	/// </summary>
	public class EquipData
	{
        public long[] itemUniqueIds;

        public EquipData (int max) 
        {
            // Slots are indexed by casting EquipsIndex to int, so max must cover every index used;
            // otherwise lookups throw IndexOutOfRangeException.
            itemUniqueIds = new long[max];
        }

		public long GetItemUniqueId(EquipsIndex equipIndex)
		{
			return itemUniqueIds[(int)equipIndex];
		}

		public UniqueItemData GetItemUniqueData (EquipsIndex equipIndex, ItemBag bag)
		{
			if (itemUniqueIds[(int)equipIndex] == 0) {
				return null;
			}
			return bag.GetItemData (itemUniqueIds [(int)equipIndex]);
		}

		public UniqueItemData GetItemUniqueData (EquipsIndex equipIndex, ItemBag bag, CharacterInventory charaInventory)
		{
			if (itemUniqueIds[(int)equipIndex] == 0) {
				return null;
			}

			return CharacterStatusUtil.GetEquipItem (itemUniqueIds [(int)equipIndex], equipIndex, bag, charaInventory);
		}

		public ItemData GetItemData (EquipsIndex equipIndex, ItemBag bag, MasterDatas masterDatas)
		{
			if (itemUniqueIds[(int)equipIndex] == 0) {
				return null;
			}

			// Null is returned both for an empty slot and for an id the bag does not hold.
			UniqueItemData uniqueItemData = bag.GetItemData (itemUniqueIds [(int)equipIndex]);
			if (uniqueItemData == null) {
				return null;
			}
			return uniqueItemData.GetItemData(masterDatas);
		}

		public ItemData GetItemData (EquipsIndex equipIndex, ItemBag bag, CharacterInventory charaInventory, MasterDatas masterDatas)
		{
			if (itemUniqueIds[(int)equipIndex] == 0) {
				return null;
			}

			return CharacterStatusUtil.GetEquipItemData (itemUniqueIds [(int)equipIndex], equipIndex, bag, charaInventory, masterDatas);
		}

		/// <summary>
		/// 指定インデックスの装備を付け替える
		/// </summary>
		/// <param name="equipIndex">Equip index.</param>
		/// <param name="uniqueId">0だったら外す</param>
        public void ChangeEquip(int equipIndex, long uniqueId)
        {
            // Writing 0 empties the slot; nothing checks that a nonzero id exists in the bag.
            itemUniqueIds[equipIndex] = uniqueId;
        }
		
		/// <summary>
		/// 指定UniqueIDが装備されているかどうか
		/// </summary>
		public bool IsEquipped(long uniqueId)
		{
			for (int i = 0; i < itemUniqueIds.Length; i ++)
			{
				// Passing 0 reports true whenever any slot is empty.
				if (itemUniqueIds[i] == uniqueId)
				{
					return true;
				}
			}
			return false;
		}
	}
}
