namespace Briletro
{
	/// <summary>
	/// アイテムバッグ: the items the user carries, as the server last sent them.
	/// </summary>
	public class ItemBag
	{
		//! 所持アイテム (先頭から itemNum 個が有効)
		public UniqueItemData[] items = new UniqueItemData[0];
		public int itemNum;
		//! バッグの最大数
		public int bagMax;

		/// <summary>
		/// サーバーから受け取ったバッグで置き換える
		/// </summary>
		public void FromPacket(ItemBagPacketParameter packet)
		{
			this.bagMax = packet.bagMax;
			int num = (packet.itemDatas != null) ? packet.itemDatas.Length : 0;
			this.items = new UniqueItemData[num];
			for (int i = 0; i < num; i++)
			{
				UniqueItemData data = new UniqueItemData();
				data.FromPacket(packet.itemDatas[i]);
				this.items[i] = data;
			}
			this.itemNum = num;
		}

		public UniqueItemData GetItemDataByIndex(int index)
		{
			return this.items[index];
		}

		//! ユニークIDで探す; null when the bag does not hold it.
		public UniqueItemData GetItemData(long uniqueId)
		{
			for (int i = 0; i < this.itemNum; i++)
			{
				if (this.items[i].uniqueId == uniqueId)
				{
					return this.items[i];
				}
			}
			return null;
		}

		//! マスターIDで最初の1件を探す; null when the bag holds none.
		public UniqueItemData GetItemDataByMstId(int mstId)
		{
			for (int i = 0; i < this.itemNum; i++)
			{
				if (this.items[i].itemId == mstId)
				{
					return this.items[i];
				}
			}
			return null;
		}

		//! マスターIDの所持数 (スタック数の合計)
		public int CheckExistCountByMstId(int mstId)
		{
			int count = 0;
			for (int i = 0; i < this.itemNum; i++)
			{
				if (this.items[i].itemId == mstId)
				{
					count += this.items[i].stack;
				}
			}
			return count;
		}

		//! このアイテムが装備スロットに付けられている数
		public int GetAttachEquipSlotCount(long uniqueId)
		{
			int count = 0;
			for (int i = 0; i < this.itemNum; i++)
			{
				ItemSlotData[] slots = this.items[i].itemSlotDatas;
				if (slots == null)
				{
					continue;
				}
				for (int j = 0; j < slots.Length; j++)
				{
					if (slots[j].uniqueId == uniqueId)
					{
						count++;
					}
				}
			}
			return count;
		}

		//! このアイテムがどこかの装備スロットに付けられているか
		public bool IsAttachEquipSlot(long uniqueId)
		{
			return GetAttachEquipSlotCount(uniqueId) > 0;
		}
	}
}
