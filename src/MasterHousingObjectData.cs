/*
 * Reads the housing object table from a binary TextAsset into rows holding an id, a category and
 * size limits, and finds a row by id via MasterHelper.BinarySearch.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ハウジング配置物マスタデータ
	/// </summary>
	public class MasterHousingObjectData
	{
		public HousingObjectData[] records;

		public MasterHousingObjectData()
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
			this.records = new HousingObjectData[0];
		}

		public HousingObjectData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out HousingObjectData[] records)
		{
			int recsLength = stream.ReadInt();
			HousingObjectData[] recs = new HousingObjectData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				HousingObjectData data = new HousingObjectData();
				data.id = stream.ReadInt();
				// The category is stored as one byte; C# casts any byte to the enum, even a value
				// that names no member.
				data.category = (HousingObjectCategory)stream.ReadByte();
				// Each row gets its own shape object; the three ints that follow are the maximum
				// positions on X, Y and Z, in that order.
				data.shapeData = new HousingObjectShapeData();
				data.shapeData.maxPosX = stream.ReadInt();
				data.shapeData.maxPosY = stream.ReadInt();
				data.shapeData.maxPosZ = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
