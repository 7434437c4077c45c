/*
 * Reads the box gacha table from a binary TextAsset. Each record is a group id holding an array of
 * box gachas, each with its costs, a reset flag and a time window. Load and LoadBinary accept only
 * format version 1; a missing asset or any other version leaves records empty and returns false.
 * GetById then finds a group by its id.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ボックスガチャマスタデータ
	/// </summary>
	public class MasterBoxGachaData
	{
		public BoxGachaGroupData[] records;

		public MasterBoxGachaData()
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
			this.records = new BoxGachaGroupData[0];
		}

		public BoxGachaGroupData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out BoxGachaGroupData[] records)
		{
			int recsLength = stream.ReadInt();
			BoxGachaGroupData[] recs = new BoxGachaGroupData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				BoxGachaGroupData data = new BoxGachaGroupData();
				data.id = stream.ReadInt();
				// Each group carries its own count, so a count of 0 gives an empty datas array,
				// not null.
				int datasLength = stream.ReadInt();
				data.datas = new BoxGachaData[datasLength];
				for (int j = 0; j < datasLength; j++)
				{
					BoxGachaData elem1 = new BoxGachaData();
					elem1.boxGachaId = stream.ReadInt();
					// The name is read as UTF-16 while the times below are UTF-8, and these reads
					// must stay in exactly this order to match the file layout.
					elem1.name = stream.ReadCompressedUTF16();
					elem1.costItemId = stream.ReadInt();
					elem1.costItemNum = stream.ReadInt();
					elem1.costZell = stream.ReadInt();
					elem1.costKariGold = stream.ReadInt();
					elem1.resetEnabled = stream.ReadBool();
					elem1.beginTime = stream.ReadCompressedUTF8();
					elem1.endTime = stream.ReadCompressedUTF8();
					data.datas[j] = elem1;
				}
				recs[i] = data;
			}

			records = recs;
		}
	}
}
