/*
 * Decodes one map's trigger table from a Unity TextAsset into trigger records and finds them by
 * id. Records starts as an empty array and is replaced only after a whole version-1 table has been
 * read. A missing asset or any other version resets it to empty.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The triggers of one map, read from its trigger table (map/&lt;mapId&gt;/trigger).
	/// </summary>
	public class MasterMapTriggerData
	{
		public MapTriggerData[] records = new MapTriggerData[0];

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
			if (version != 1)
			{
				Unload();
				return false;
			}
			int recsLength = stream.ReadInt();
			MapTriggerData[] recs = new MapTriggerData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				MapTriggerData rec = new MapTriggerData();
				rec.id = stream.ReadInt();
				rec.triggerType = (MapTriggerType)stream.ReadInt();
				rec.triggerStartType = (MapTriggerStartType)stream.ReadInt();
				// The three floats become x, y and z through left-to-right argument evaluation.
				// After them comes a single Y rotation float, not the full rotation vector that
				// the gimmick table stores.
				rec.position = new Vector3(stream.ReadFloat(), stream.ReadFloat(), stream.ReadFloat());
				rec.rotationY = stream.ReadFloat();
				rec.radius = stream.ReadFloat();
				rec.actorId = stream.ReadInt();
				rec.leaderActionId = stream.ReadInt();
				rec.partnerActionId = stream.ReadInt();
				recs[i] = rec;
			}
			records = recs;
			return true;
		}

		public void Unload()
		{
			records = new MapTriggerData[0];
		}

		public MapTriggerData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}
	}
}
