/*
 * Reads the box gacha prize table from a binary TextAsset. Each record is a lineup id with an
 * array of prize items, each giving an item id, a level, a count and a zell amount. Only format
 * version 1 loads; a missing asset or another version leaves records as an empty array and the
 * load returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ボックスガチャ景品マスタデータ
	/// </summary>
	public class MasterBoxGachaItemData
	{
		public BoxGachaLineupData[] records;

		public MasterBoxGachaItemData()
		{
		}

		/// <summary>
		/// A null or non-TextAsset resource leaves records as an empty array and returns false.
		/// </summary>
		public bool Load(UnityEngine.Object res)
		{
			TextAsset textAsset = res as TextAsset;
			if (textAsset == null)
			{
				Unload();
				return false;
			}

			return LoadBinary(textAsset.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);

			int length = stream.ReadInt();
			int version = stream.ReadInt();

			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out this.records);
				break;

			default:
				Unload();
				return false;
			}

			return true;
		}

		public void Unload()
		{
			this.records = new BoxGachaLineupData[0];
		}

		public BoxGachaLineupData GetById(int id)
		{
			// Returns the whole lineup, and the caller walks its items itself.
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out BoxGachaLineupData[] records)
		{
			int recsLength = stream.ReadInt();
			BoxGachaLineupData[] recs = new BoxGachaLineupData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				BoxGachaLineupData data = new BoxGachaLineupData();
				data.id = stream.ReadInt();
				// Each lineup's item count comes before its items, so reading one field too many
				// or too few shifts every later record.
				int itemsLength = stream.ReadInt();
				data.items = new BoxGachaItemData[itemsLength];
				for (int j = 0; j < itemsLength; j++)
				{
					BoxGachaItemData elem1 = new BoxGachaItemData();
					elem1.uniqueId = stream.ReadInt();
					elem1.itemId = stream.ReadInt();
					elem1.itemLevel = stream.ReadInt();
					elem1.itemNum = stream.ReadInt();
					elem1.zell = stream.ReadInt();
					data.items[j] = elem1;
				}
				recs[i] = data;
			}

			records = recs;
		}
	}
}
