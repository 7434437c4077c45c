namespace Briletro
{
	/// <summary>
	/// キャラクターステータスの補助
	/// </summary>
	public static class CharacterStatusUtil
	{
		/// <summary>
		/// 装備アイテム: from the bag, else from the character's dresser for that part; null when
		/// neither holds it.
		/// </summary>
		public static UniqueItemData GetEquipItem(long uniqueId, EquipsIndex equipIndex, ItemBag bag, CharacterInventory charaInventory)
		{
			UniqueItemData item = bag.GetItemData(uniqueId);
			if (item == null && charaInventory != null)
			{
				item = charaInventory.GetDresserItemData(equipIndex, uniqueId);
			}
			return item;
		}

		public static ItemData GetEquipItemData(long uniqueId, EquipsIndex equipIndex, ItemBag bag, CharacterInventory charaInventory, MasterDatas masterDatas)
		{
			UniqueItemData item = GetEquipItem(uniqueId, equipIndex, bag, charaInventory);
			if (item == null)
			{
				return null;
			}
			return item.GetItemData(masterDatas);
		}

		/// <summary>
		/// コアのアビリティID: from the core item and its buildup value; 0 when there is none.
		/// </summary>
		public static int GetCoreAbilityId(ItemData equipCoreItemData, int buildupValue, MasterDatas masterDatas)
		{
			return masterDatas.masterEquipSlotCoreAbilityData.GetAbilityId(equipCoreItemData.id, buildupValue);
		}
	
		/// <summary>
		/// 割合 (percent) of value, rounded up: 10% of 15 gives 2; a negative result rounds towards 0.
		/// </summary>
		public static int PercentageCeil(int percentage, int value)
		{
			long product = (long)value * percentage;
			long result = product / 100;
			if (product % 100 > 0)
			{
				result++;
			}
			return (int)result;
		}
	
		// ---- menus: job weapon status ----

		/// <summary>
		/// 装備の強化段階でのステータス: what the equipment adds at its buildup. The master tables
		/// hold no equipment stats yet (ItemData.equipLevelupId names a table not shipped), so
		/// every value is 0.
		/// </summary>
		public static CharacterStatusEquipParameter GetEquipLevelupState(UniqueItemData uniqueItemData, MasterDatas masterDatas)
		{
			return new CharacterStatusEquipParameter();
		}
	}
}
