/*
 * Reads the equip passive name table from a binary TextAsset, where each row is an id followed by
 * a list of names, and looks rows up by id with a binary search.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装備パッシブ名マスタデータ
	/// </summary>
	public class MasterEquipPassiveData
	{
		public EquipPassiveData[] records;

		public MasterEquipPassiveData()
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
			this.records = new EquipPassiveData[0];
		}

		public EquipPassiveData GetById(int id)
		{
			// Works only if the file's rows are stored in ascending id order.
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out EquipPassiveData[] records)
		{
			int recsLength = stream.ReadInt();
			EquipPassiveData[] recs = new EquipPassiveData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				EquipPassiveData data = new EquipPassiveData();
				data.id = stream.ReadInt();
				// Each row stores its own name count, so rows may hold different numbers of names.
				// These names are read as compressed UTF-16, unlike the UTF-8 file names of other
				// tables.
				int namesLength = stream.ReadInt();
				data.names = new string[namesLength];
				for (int j = 0; j < namesLength; j++)
				{
					data.names[j] = stream.ReadCompressedUTF16();
				}
				recs[i] = data;
			}

			records = recs;
		}
	}
}
