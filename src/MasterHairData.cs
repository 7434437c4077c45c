using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 髪型マスタデータ
	/// </summary>
	public class MasterHairData
	{
		public HairData[] records;

		public MasterHairData()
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
			this.records = new HairData[0];
		}

		/// <summary>
		/// All rows of the hair id (several bit numbers may share one id); null when there is none.
		/// </summary>
		public System.Collections.Generic.List<HairData> GetListByHairId(int hairId)
		{
			System.Collections.Generic.List<HairData> list = null;
			for (int i = 0; i < this.records.Length; i++)
			{
				if (this.records[i].hairId == hairId)
				{
					if (list == null)
					{
						list = new System.Collections.Generic.List<HairData>();
					}
					list.Add(this.records[i]);
				}
			}
			return list;
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out HairData[] records)
		{
			int recsLength = stream.ReadInt();
			HairData[] recs = new HairData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				HairData data = new HairData();
				data.id = stream.ReadInt();
				data.hairId = stream.ReadInt();
				data.lockFlag = stream.ReadBool();
				data.bitNum = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
