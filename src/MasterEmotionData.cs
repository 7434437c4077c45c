/*
 * Reads the emotion table from a binary TextAsset into an id-sorted records array and looks rows
 * up by id. Load casts the resource, LoadBinary reads the header and picks a row reader by
 * version, and GetById binary-searches the result.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 表情(エモーション)マスタデータ
	/// </summary>
	public class MasterEmotionData
	{
		public EmotionData[] records;

		public MasterEmotionData()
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
		/// Reads a length int and a version int; versions 1 and 2 (with the chat command) are parsed.
		/// </summary>
		public bool LoadBinary(byte[] data)
		{
			ByteArrayInputStream stream = new ByteArrayInputStream(data);

			// The length is read only to move past it, so that the version is taken from the right
			// place in the stream.
			int length = stream.ReadInt();
			int version = stream.ReadInt();

			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out this.records);
				break;

			case 2:
				// Version 2 rows carry one more field, command, after bitNum; reading a file with
				// the other version's reader would misalign every row after the first.
				LoadForVersion2(stream, out this.records);
				break;

			default:
				Unload();
				return false;
			}

			return true;
		}

		public void Unload()
		{
			this.records = new EmotionData[0];
		}

		public EmotionData GetById(int id)
		{
			// This is a binary search, so the file must list rows by ascending id; before Load,
			// records is null and this returns null.
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out EmotionData[] records)
		{
			// The row count comes first; a count of zero gives an empty array and a successful
			// load.
			int recsLength = stream.ReadInt();
			EmotionData[] recs = new EmotionData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				EmotionData data = new EmotionData();
				data.id = stream.ReadInt();
				data.fileName = stream.ReadCompressedUTF8();
				data.iconFileName = stream.ReadCompressedUTF8();
				data.animGroupId = stream.ReadInt();
				data.emotionScriptId = stream.ReadInt();
				data.lockFlag = stream.ReadBool();
				data.bitNum = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out EmotionData[] records)
		{
			int recsLength = stream.ReadInt();
			EmotionData[] recs = new EmotionData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				EmotionData data = new EmotionData();
				data.id = stream.ReadInt();
				data.fileName = stream.ReadCompressedUTF8();
				data.iconFileName = stream.ReadCompressedUTF8();
				data.animGroupId = stream.ReadInt();
				data.emotionScriptId = stream.ReadInt();
				data.lockFlag = stream.ReadBool();
				data.bitNum = stream.ReadInt();
				data.command = stream.ReadCompressedUTF8();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
