/*
 * Holds the table pairing weapon family ids with item categories, read from a binary TextAsset
 * where each version 1 row is an int id and a short cast to ItemCategory. One family may own
 * several rows, one per category. GetListByWeaponFamilyId collects all rows of a family, and
 * CheckUsableWeapon answers whether a family allows a category. Both scan every row in file order.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 武器系統と武器カテゴリの対応マスタデータ
	/// </summary>
	public class MasterWeaponFamilyRelationData
	{
		public WeaponFamilyRelationData[] records;

		public MasterWeaponFamilyRelationData()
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
			this.records = new WeaponFamilyRelationData[0];
		}

		/// <summary>
		/// All categories of the weapon family; null when there is none.
		/// </summary>
		public System.Collections.Generic.List<WeaponFamilyRelationData> GetListByWeaponFamilyId(int id)
		{
			System.Collections.Generic.List<WeaponFamilyRelationData> list = null;
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].id == id)
				{
					if (list == null)
					{
						list = new System.Collections.Generic.List<WeaponFamilyRelationData>();
					}
					list.Add(this.records[i]);
				}
			}
			return list;
		}

		/// <summary>
		/// 武器系統で使えるカテゴリか (0 = 制限なし)
		/// </summary>
		public bool CheckUsableWeapon(int weaponFamilyId, ItemCategory itemCategory)
		{
			// Returns before the scan, so 0 allows any category even when records is empty. A
			// nonzero family with no rows allows nothing.
			if (weaponFamilyId == 0)
			{
				return true;
			}
			for (int i = 0; i < this.records.Length; i++)
			{
				// The family and the category must match on the same row. With rows (5, A) and (6,
				// B), asking family 5 for B gives false.
				if (this.records[i].id == weaponFamilyId && this.records[i].itemCategory == itemCategory)
				{
					return true;
				}
			}
			return false;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out WeaponFamilyRelationData[] records)
		{
			int recsLength = stream.ReadInt();
			WeaponFamilyRelationData[] recs = new WeaponFamilyRelationData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				WeaponFamilyRelationData data = new WeaponFamilyRelationData();
				data.id = stream.ReadInt();
				data.itemCategory = (ItemCategory)stream.ReadShort();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
