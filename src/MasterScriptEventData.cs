using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A script master: which timings each script (by id) has an event for.
	/// </summary>
	public class MasterScriptEventData
	{
		public ScriptEventData[] records = new ScriptEventData[0];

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

		/// <summary>
		/// Reads a length int and a version int; only version 1 is parsed.
		/// </summary>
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
			ScriptEventData[] recs = new ScriptEventData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ScriptEventData rec = new ScriptEventData();
				rec.id = stream.ReadInt();
				rec.timingFlags = stream.ReadInt();
				recs[i] = rec;
			}
			records = recs;
			return true;
		}

		public void Unload()
		{
			records = new ScriptEventData[0];
		}

		/// <summary>
		/// Binary search by id, so the table must be stored sorted by ascending id.
		/// </summary>
		public ScriptEventData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}
	}
}
