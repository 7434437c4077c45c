/*
 * Decodes a version-1 binary gimmick table into records with an id, position, rotation, name id
 * and flags, and finds them by id. Records starts as an empty array rather than null and is only
 * ever replaced by another array.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The gimmicks a map's blocks can carry, read from map/&lt;mapId&gt;/gimmick (none without).
	/// </summary>
	public class MasterMapGimmickData
	{
		public MapGimmickData[] records = new MapGimmickData[0];

		/// <summary>
		/// A null or non-TextAsset resource leaves records empty and returns false.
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
			// The version check is written inline here. Any version other than 1 empties records
			// rather than keeping the previous table.
			if (version != 1)
			{
				Unload();
				return false;
			}
			int recsLength = stream.ReadInt();
			MapGimmickData[] recs = new MapGimmickData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				MapGimmickData rec = new MapGimmickData();
				rec.id = stream.ReadInt();
				// C# evaluates arguments left to right, so the three floats fill x, y and z in
				// file order. The same holds for rotation on the next line.
				rec.position = new Vector3(stream.ReadFloat(), stream.ReadFloat(), stream.ReadFloat());
				rec.rotation = new Vector3(stream.ReadFloat(), stream.ReadFloat(), stream.ReadFloat());
				rec.nameId = stream.ReadInt();
				rec.flags = (MapGimmickFlag)stream.ReadInt();
				recs[i] = rec;
			}
			records = recs;
			return true;
		}

		public void Unload()
		{
			records = new MapGimmickData[0];
		}

		public MapGimmickData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}
	}
}
