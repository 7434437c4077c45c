using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The blend trees of the characters' motions (the ride's move blend ...): records in file
	/// order, the children of one tree next to each other and sorted by threshold. Read from a
	/// binary text asset: signature "anpl", version 1, the record count, then per record id, tree
	/// type, the two parameter types, group id and position x, y.
	/// </summary>
	public class AnimationPlayableList
	{
		public const int Signature = ('a' << 24) | ('n' << 16) | ('p' << 8) | ('l');
		public const int Version = 1;

		public AnimationPlayableData[] records = new AnimationPlayableData[0];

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
			records = new AnimationPlayableData[num];
			for (int i = 0; i < num; ++i) {
				var record = new AnimationPlayableData();
				record.id = stream.ReadInt();
				record.blendTreeType = (AnimationBlendTreeType)stream.ReadInt();
				record.blendParamType1 = (AnimationBlendParameterType)stream.ReadInt();
				record.blendParamType2 = (AnimationBlendParameterType)stream.ReadInt();
				record.animGroupId = stream.ReadInt();
				record.position = new Vector2(stream.ReadFloat(), stream.ReadFloat());
				records[i] = record;
			}
			return true;
		}

		public void Unload()
		{
			records = new AnimationPlayableData[0];
		}

		/// <summary>
		/// The children of the tree with this id, in file order; null when there is none.
		/// </summary>
		public List<AnimationPlayableData> GetListById(int id)
		{
			List<AnimationPlayableData> list = null;
			for (int i = 0; i < records.Length; ++i) {
				if (records[i].id == id) {
					if (list == null) {
						list = new List<AnimationPlayableData>();
					}
					list.Add(records[i]);
				}
			}
			return list;
		}
	}
}
