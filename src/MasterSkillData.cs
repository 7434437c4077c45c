/*
 * Holds the skill table read from a binary TextAsset. Load hands the asset's bytes to LoadBinary,
 * which reads a length and a format version. For version 1 it has LoadForVersion1 build every
 * SkillData row, in file order, into records; any other version empties records through Unload and
 * returns false. GetById hands the id and records to MasterHelper.BinarySearch.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// スキルマスタデータ
	/// </summary>
	public class MasterSkillData
	{
		/// <summary>
		/// Null until Load, LoadBinary or Unload first runs, and an empty array after a failed
		/// load.
		/// </summary>
		public SkillData[] records;

		public MasterSkillData()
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
			this.records = new SkillData[0];
		}

		public SkillData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out SkillData[] records)
		{
			// Fields are read in a fixed order that must match the file exactly. SkillDataType is
			// cast from one byte, and matchComboTrigger is a count followed by that many ints.
			int recsLength = stream.ReadInt();
			SkillData[] recs = new SkillData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				SkillData data = new SkillData();
				data.id = stream.ReadInt();
				data.type = (SkillData.SkillDataType)stream.ReadByte();
				data.jobId = stream.ReadByte();
				data.name = stream.ReadCompressedUTF16();
				data.explanation = stream.ReadCompressedUTF16();
				data.rareRank = stream.ReadByte();
				data.weaponLimit = stream.ReadInt();
				data.jobLimit = stream.ReadInt();
				data.levelupId = stream.ReadInt();
				data.castMsTime = stream.ReadInt();
				data.readyMsTime = stream.ReadInt();
				data.cooldownMsTime = stream.ReadInt();
				data.activeEffect = stream.ReadInt();
				int matchComboTriggerLength = stream.ReadInt();
				data.matchComboTrigger = new int[matchComboTriggerLength];
				for (int j = 0; j < matchComboTriggerLength; j++)
				{
					data.matchComboTrigger[j] = stream.ReadInt();
				}
				data.matchComboDerive = stream.ReadInt();
				data.passiveBuffId = stream.ReadInt();
				recs[i] = data;
			}

			// Written only after every row is read, so if a read throws partway, records keeps its
			// previous array.
			records = recs;
		}
	}
}
