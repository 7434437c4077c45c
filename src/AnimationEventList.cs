using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// A model's animation events, by animation group id. Read from a binary text asset:
	/// signature "anev", version 1, the group count, then per group its id, key count and per key
	/// time, event type and value; groups sorted by id.
	/// </summary>
	public class AnimationEventList
	{
		public const int Signature = ('a' << 24) | ('n' << 16) | ('e' << 8) | ('v');
		public const int Version = 1;

		public AnimationEventData[] records = new AnimationEventData[0];

		public bool Load(Object res)
		{
			var ta = res as TextAsset;
			if (ta == null) {
				Unload();
				return false;
			}
			return LoadBinary(ta.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			var stream = new ByteArrayInputStream(data);
			if (stream.ReadInt() != Signature || stream.ReadInt() != Version) {
				Unload();
				return false;
			}
			int num = stream.ReadInt();
			records = new AnimationEventData[num];
			for (int i = 0; i < num; ++i) {
				var record = new AnimationEventData();
				record.id = stream.ReadInt();
				record.keys = new AnimationEventKey[stream.ReadInt()];
				for (int j = 0; j < record.keys.Length; ++j) {
					var key = new AnimationEventKey();
					key.time = stream.ReadFloat();
					key.eventType = (AnimationEventType)stream.ReadInt();
					key.value = stream.ReadInt();
					record.keys[j] = key;
				}
				records[i] = record;
			}
			return true;
		}

		public void Unload()
		{
			records = new AnimationEventData[0];
		}

		public AnimationEventData GetById(int id)
		{
			for (int i = 0; i < records.Length; ++i) {
				if (records[i].id == id) {
					return records[i];
				}
			}
			return null;
		}
	}
}
