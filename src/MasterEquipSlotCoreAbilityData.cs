using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// コアアビリティマスタデータ: one row per core item id and buildup value.
	/// </summary>
	public class MasterEquipSlotCoreAbilityData
	{
		public EquipSlotCoreAbilityData[] records;

		public MasterEquipSlotCoreAbilityData()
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

		/// <summary>
		/// Reads a length int and a version int; only version 1 is parsed.
		/// </summary>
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
			this.records = new EquipSlotCoreAbilityData[0];
		}

		/// <summary>
		/// The ability of the core item at that buildup value; 0 when the table has none.
		/// </summary>
		public int GetAbilityId(int itemId, int buildup)
		{
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].id == itemId && this.records[i].buildup == buildup)
				{
					return this.records[i].abilityId;
				}
			}
			return 0;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out EquipSlotCoreAbilityData[] records)
		{
			int recsLength = stream.ReadInt();
			EquipSlotCoreAbilityData[] recs = new EquipSlotCoreAbilityData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				EquipSlotCoreAbilityData data = new EquipSlotCoreAbilityData();
				data.id = stream.ReadInt();
				data.buildup = stream.ReadInt();
				data.abilityId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
