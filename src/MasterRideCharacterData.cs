/*
 * Decodes a binary ride character table from a Unity TextAsset into records found by id through
 * MasterHelper.BinarySearch. Each record holds a name, an item and its count, a level-up table id,
 * a limit-break cap, a rarity and an open-look id. A missing asset or a version other than 1
 * empties records and makes the load return false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターマスタデータ
	/// </summary>
	public class MasterRideCharacterData
	{
		public RideCharacterData[] records;

		public MasterRideCharacterData()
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
			this.records = new RideCharacterData[0];
		}

		public RideCharacterData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out RideCharacterData[] records)
		{
			int recsLength = stream.ReadInt();
			RideCharacterData[] recs = new RideCharacterData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				// Each record is one int id, one compressed UTF-16 name, then six ints. The reads
				// must stay in this order to match the file.
				RideCharacterData data = new RideCharacterData();
				data.id = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.itemId = stream.ReadInt();
				data.itemCount = stream.ReadInt();
				data.levelupTableId = stream.ReadInt();
				data.maxLimitBreak = stream.ReadInt();
				data.rarity = stream.ReadInt();
				data.openLookId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
