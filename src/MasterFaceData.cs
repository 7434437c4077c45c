using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 顔マスタデータ
	/// </summary>
	public class MasterFaceData
	{
		public FaceData[] records;

		public MasterFaceData()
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
			this.records = new FaceData[0];
		}

		/// <summary>
		/// All rows of the face id (several bit numbers may share one id); null when there is none.
		/// </summary>
		public System.Collections.Generic.List<FaceData> GetListByFaceId(int faceId)
		{
			System.Collections.Generic.List<FaceData> list = null;
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].faceId == faceId)
				{
					if (list == null)
					{
						list = new System.Collections.Generic.List<FaceData>();
					}
					list.Add(this.records[i]);
				}
			}
			return list;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out FaceData[] records)
		{
			int recsLength = stream.ReadInt();
			FaceData[] recs = new FaceData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				FaceData data = new FaceData();
				data.id = stream.ReadInt();
				data.faceId = stream.ReadInt();
				data.lockFlag = stream.ReadBool();
				data.bitNum = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
