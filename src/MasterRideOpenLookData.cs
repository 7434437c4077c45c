/*
 * Decodes a binary ride open-look table from a Unity TextAsset into records found by id through
 * MasterHelper.BinarySearch. Each record links a ride master id to an avatar look id, with an item
 * cost and a name. A missing asset or a version other than 1 empties records and returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 騎乗の見た目解放マスタデータ
	/// </summary>
	public class MasterRideOpenLookData
	{
		/// <summary>
		/// Null until Load, LoadBinary or Unload has run.
		/// </summary>
		public RideOpenLookData[] records;

		public MasterRideOpenLookData()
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
			this.records = new RideOpenLookData[0];
		}

		public RideOpenLookData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out RideOpenLookData[] records)
		{
			int recsLength = stream.ReadInt();
			RideOpenLookData[] recs = new RideOpenLookData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				RideOpenLookData data = new RideOpenLookData();
				data.id = stream.ReadInt();
				data.rideMasterId = stream.ReadInt();
				data.avatarLookId = stream.ReadInt();
				data.itemId = stream.ReadInt();
				data.itemCount = stream.ReadInt();
				// The name comes last in this layout, after five ints. In the ride character table
				// it follows the id instead.
				data.name = stream.ReadCompressedUTF16();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
