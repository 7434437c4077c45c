/*
 * Reads the table of weapon category pairs that may be dual wielded and answers whether a main and
 * a sub category can be combined. Load feeds the asset's bytes to LoadBinary, which accepts only
 * format version 1; each record is an id plus two categories stored as shorts. IsValid scans every
 * record, while GetById looks one up by id.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 二刀流で組み合わせられる武器カテゴリのマスタデータ
	/// </summary>
	public class MasterComplexWeaponFamilyData
	{
		public ComplexWeaponFamilyData[] records;

		public MasterComplexWeaponFamilyData()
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
			this.records = new ComplexWeaponFamilyData[0];
		}

		public ComplexWeaponFamilyData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		/// <summary>
		/// 二刀流で組み合わせ可能か (メイン, サブ)
		/// </summary>
		public bool IsValid(ItemCategory mainCategory, ItemCategory subCategory)
		{
			// This is a linear scan in table order, and the pair is ordered: a row with main A and
			// sub B does not make main B with sub A valid. An empty table returns false for every
			// pair, and records must already be set by Load, LoadBinary or Unload.
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].mainCategory == mainCategory && this.records[i].subCategory == subCategory)
				{
					return true;
				}
			}
			return false;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out ComplexWeaponFamilyData[] records)
		{
			int recsLength = stream.ReadInt();
			ComplexWeaponFamilyData[] recs = new ComplexWeaponFamilyData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ComplexWeaponFamilyData data = new ComplexWeaponFamilyData();
				data.id = stream.ReadInt();
				data.mainCategory = (ItemCategory)stream.ReadShort();
				data.subCategory = (ItemCategory)stream.ReadShort();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
