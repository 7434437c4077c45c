/*
 * Decodes a binary notice board table from a Unity TextAsset into board records, found by id
 * through MasterHelper.BinarySearch. Each record holds a title, a log limit, a write flag and a
 * name display setting. Only version 1 is read; otherwise records is reset to empty and false is
 * returned.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 掲示板マスタデータ
	/// </summary>
	public class MasterNoticeBoardData
	{
		/// <summary>
		/// Null until Load, LoadBinary or Unload has run.
		/// </summary>
		public NoticeBoardData[] records;

		public MasterNoticeBoardData()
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
			this.records = new NoticeBoardData[0];
		}

		public NoticeBoardData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out NoticeBoardData[] records)
		{
			int recsLength = stream.ReadInt();
			NoticeBoardData[] recs = new NoticeBoardData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				NoticeBoardData data = new NoticeBoardData();
				data.id = stream.ReadInt();
				data.Title = stream.ReadCompressedUTF16();
				data.LogMax = stream.ReadInt();
				data.IsWrite = stream.ReadBool();
				// A single byte is cast to NameDispSetting with no range check, so a byte outside
				// the enum's named values is kept as it is.
				data.NameDisp = (NoticeBoardData.NameDispSetting)stream.ReadByte();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
