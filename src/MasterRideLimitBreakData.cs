/*
 * Decodes a binary ride limit-break table from a Unity TextAsset into a three-deep structure:
 * records, each with steps, each step with item costs. Load and LoadBinary read only version 1.
 * Any other version or a missing asset empties records and returns false. GetById searches the
 * result through MasterHelper.BinarySearch.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 騎乗限界突破マスタデータ
	/// </summary>
	public class MasterRideLimitBreakData
	{
		public RideLimitBreakData[] records;

		public MasterRideLimitBreakData()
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
			this.records = new RideLimitBreakData[0];
		}

		public RideLimitBreakData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out RideLimitBreakData[] records)
		{
			int recsLength = stream.ReadInt();
			RideLimitBreakData[] recs = new RideLimitBreakData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				RideLimitBreakData data = new RideLimitBreakData();
				data.id = stream.ReadInt();
				// Every level of nesting is prefixed by its own count, so the stream is read
				// strictly depth first.
				int levelsLength = stream.ReadInt();
				data.levels = new RideLimitBreakLevelData[levelsLength];
				for (int j = 0; j < levelsLength; j++)
				{
					RideLimitBreakLevelData elem1 = new RideLimitBreakLevelData();
					elem1.limitBreakCount = stream.ReadInt();
					elem1.money = stream.ReadInt();
					// For example, a step with 2 costs reads limitBreakCount, money and the count
					// 2, then itemId and itemCount twice, before the next step begins.
					int itemCostsLength = stream.ReadInt();
					elem1.itemCosts = new RideLimitBreakItemCostData[itemCostsLength];
					for (int k = 0; k < itemCostsLength; k++)
					{
						RideLimitBreakItemCostData elem2 = new RideLimitBreakItemCostData();
						elem2.itemId = stream.ReadInt();
						elem2.itemCount = stream.ReadInt();
						elem1.itemCosts[k] = elem2;
					}
					data.levels[j] = elem1;
				}
				recs[i] = data;
			}

			// The table is assigned only after every nested read succeeds, so a failed read leaves
			// the previous table in place.
			records = recs;
		}
	}
}
