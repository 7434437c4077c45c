/*
 * Decodes a binary ride level-up table from a Unity TextAsset into records that each carry their
 * own list of levels, found by id through MasterHelper.BinarySearch. A missing asset or a version
 * other than 1 empties records and returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 騎乗レベルアップマスタデータ
	/// </summary>
	public class MasterRideLevelUpData
	{
		public RideLevelUpData[] records;

		public MasterRideLevelUpData()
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
			this.records = new RideLevelUpData[0];
		}

		public RideLevelUpData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out RideLevelUpData[] records)
		{
			int recsLength = stream.ReadInt();
			RideLevelUpData[] recs = new RideLevelUpData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				RideLevelUpData data = new RideLevelUpData();
				data.id = stream.ReadInt();
				// Each record carries its own level count, so records can differ in length. A
				// record with count 0 gets an empty levels array.
				int levelsLength = stream.ReadInt();
				data.levels = new RideLevelUpLevelData[levelsLength];
				for (int j = 0; j < levelsLength; j++)
				{
					RideLevelUpLevelData elem1 = new RideLevelUpLevelData();
					// Each level is a level number followed by nextLevelExp. For example, a count
					// of 2 reads four ints: level, exp, level, exp.
					elem1.level = stream.ReadInt();
					elem1.nextLevelExp = stream.ReadInt();
					data.levels[j] = elem1;
				}
				recs[i] = data;
			}

			records = recs;
		}
	}
}
