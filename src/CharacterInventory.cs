namespace Briletro
{
	/// <summary>
	/// キャラクターごとのインベントリ: the dresser's item list of each equip part, kept once it
	/// has been received.
	/// </summary>
	public class CharacterInventory
	{
		private UniqueItemData[][] _dresserItems = new UniqueItemData[(int)EquipsIndex.Accessory3 + 1][];

		//! ドレッサーの一覧を受け取り済みか
		public bool GetDresserUpdateFlag(EquipsIndex equipIndex)
		{
			return _dresserItems[(int)equipIndex] != null;
		}

		public void SetDresserItemList(EquipsIndex equipIndex, UniqueItemData[] items)
		{
			_dresserItems[(int)equipIndex] = items;
		}

		//! ドレッサーにあるアイテムをユニークIDで探す; null when it is not there.
		public UniqueItemData GetDresserItemData(EquipsIndex equipIndex, long uniqueId)
		{
			UniqueItemData[] items = _dresserItems[(int)equipIndex];
			if (items == null)
			{
				return null;
			}
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i].uniqueId == uniqueId)
				{
					return items[i];
				}
			}
			return null;
		}

		// status: the status menu's dresser tab lists the part's items.
		//! ドレッサーの一覧 (受け取る前は null).
		public UniqueItemData[] GetDresserItemList(EquipsIndex equipIndex)
		{
			return _dresserItems[(int)equipIndex];
		}
	}
}
