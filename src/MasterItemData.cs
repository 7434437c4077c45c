/*
 * Turns a binary item table held in a Unity TextAsset into an array of item records that can be
 * searched by id. Load unwraps the asset and passes its bytes to LoadBinary. LoadBinary reads an
 * int length and an int version, and for version 1 only it has LoadForVersion1 decode the records.
 * A missing asset or any other version resets records to an empty array and returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// アイテムマスタデータ
	/// </summary>
	public class MasterItemData
	{
		public ItemData[] records;

		public MasterItemData()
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
			this.records = new ItemData[0];
		}

		public ItemData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out ItemData[] records)
		{
			int recsLength = stream.ReadInt();
			ItemData[] recs = new ItemData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ItemData data = new ItemData();
				// Fields are read back to back with no tags, so this order must match the order
				// the table was written in. One misplaced read shifts every later field.
				data.id = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.explanation = stream.ReadCompressedUTF16();
				data.itemCategory = (ItemCategory)stream.ReadShort();
				data.rareRank = stream.ReadByte();
				data.flags = (ItemFlag)stream.ReadInt();
				data.equipFlags = (ItemEquipFlag)stream.ReadInt();
				data.elementalType = (ElementalType)stream.ReadByte();
				data.materialCategory = (MaterialCategory)stream.ReadByte();
				data.maleEquipDisplayId = stream.ReadInt();
				data.femaleEquipDisplayId = stream.ReadInt();
				data.gainExp = stream.ReadInt();
				data.equipLevelupId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
