/*
 * Holds the skill level-up table from a binary TextAsset, read the same way as the other master
 * tables. The data holds a length and a version, then, for version 1, every row in file order; any
 * other version empties records and returns false. GetById scans every row and collects each one
 * with the id. Rows that share an id come back together in table order, whatever order the table
 * is in.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// スキルレベルアップマスタデータ: several rows per table id, one per level.
	/// </summary>
	public class MasterSkillLevelUpData
	{
		/// <summary>
		/// Null until Load, LoadBinary or Unload first runs, and an empty array after a failed
		/// load.
		/// </summary>
		public SkillLevelUpData[] records;

		public MasterSkillLevelUpData()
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
			this.records = new SkillLevelUpData[0];
		}

		/// <summary>
		/// All records with the id, in table order; null when there is none.
		/// </summary>
		public System.Collections.Generic.List<SkillLevelUpData> GetById(int id)
		{
			// The list is made only on the first match, so callers must check for null rather than
			// an empty list. An id 3 held by rows at positions 0 and 4 gives a two-item list in
			// that order.
			System.Collections.Generic.List<SkillLevelUpData> list = null;
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].id == id)
				{
					if (list == null)
					{
						list = new System.Collections.Generic.List<SkillLevelUpData>();
					}
					list.Add(this.records[i]);
				}
			}
			return list;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out SkillLevelUpData[] records)
		{
			int recsLength = stream.ReadInt();
			SkillLevelUpData[] recs = new SkillLevelUpData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				SkillLevelUpData data = new SkillLevelUpData();
				data.id = stream.ReadInt();
				data.level = stream.ReadInt();
				data.zell = stream.ReadInt();
				// materialItemIds and materialItemNums are each their own count followed by that
				// many ints. The two counts are read independently of each other.
				int materialItemIdsLength = stream.ReadInt();
				data.materialItemIds = new int[materialItemIdsLength];
				for (int j = 0; j < materialItemIdsLength; j++)
				{
					data.materialItemIds[j] = stream.ReadInt();
				}
				int materialItemNumsLength = stream.ReadInt();
				data.materialItemNums = new int[materialItemNumsLength];
				for (int j = 0; j < materialItemNumsLength; j++)
				{
					data.materialItemNums[j] = stream.ReadInt();
				}
				recs[i] = data;
			}

			records = recs;
		}
	}
}
