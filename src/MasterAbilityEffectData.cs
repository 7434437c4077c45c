using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// アビリティ効果マスタデータ: several effect rows per ability id.
	/// </summary>
	public class MasterAbilityEffectData
	{
		public AbilityEffectData[] records;

		public MasterAbilityEffectData()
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
			this.records = new AbilityEffectData[0];
		}

		/// <summary>
		/// All records with the id, in table order; null when there is none.
		/// </summary>
		public System.Collections.Generic.List<AbilityEffectData> GetById(int id)
		{
			System.Collections.Generic.List<AbilityEffectData> list = null;
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].id == id)
				{
					if (list == null)
					{
						list = new System.Collections.Generic.List<AbilityEffectData>();
					}
					list.Add(this.records[i]);
				}
			}
			return list;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AbilityEffectData[] records)
		{
			int recsLength = stream.ReadInt();
			AbilityEffectData[] recs = new AbilityEffectData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				AbilityEffectData data = new AbilityEffectData();
				data.id = stream.ReadInt();
				data.condition = (AbilityEffectCondition)stream.ReadByte();
				data.value = stream.ReadInt();
				data.flags = (AbilityEffectFlag)stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
