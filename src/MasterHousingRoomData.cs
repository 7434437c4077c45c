using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 部屋パーツマスタデータ
	/// </summary>
	public class MasterHousingRoomData
	{
		public HousingRoomModelData[] records;

		public MasterHousingRoomData()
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
			this.records = new HousingRoomModelData[0];
		}

		/// <summary>
		/// The row of the parts type with the id; null when there is none.
		/// </summary>
		public HousingRoomModelData GetPartsById(HousingRoomPartsType partsType, int id)
		{
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].partsType == partsType && this.records[i].id == id)
				{
					return this.records[i];
				}
			}
			return null;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out HousingRoomModelData[] records)
		{
			int recsLength = stream.ReadInt();
			HousingRoomModelData[] recs = new HousingRoomModelData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				HousingRoomModelData data = new HousingRoomModelData();
				data.id = stream.ReadInt();
				data.partsType = (HousingRoomPartsType)stream.ReadByte();
				data.modelName = stream.ReadCompressedUTF8();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
