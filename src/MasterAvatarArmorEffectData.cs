/*
 * Loads the armor effect master table from a binary TextAsset and looks records up by id.
 * LoadBinary skips a header int and accepts only version 1; anything else, or a missing asset,
 * empties the table and returns false. Each record carries a variable number of effect elements,
 * read in a nested loop.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarArmorEffectData
	{
		public AvatarArmorEffectData[] records;

		public bool Load(UnityEngine.Object res)
		{
			var asset = res as TextAsset;
			if (asset == null) {
				Unload();
				return false;
			}
			return LoadBinary(asset.bytes);
		}

		public bool LoadBinary(byte[] bin)
		{
			var stream = new ByteArrayInputStream(bin);
			// The header value is read only to advance the stream and is never checked.
			var header = stream.ReadInt();
			var version = stream.ReadInt();
			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out records);
				break;
			default:
				Unload();
				return false;
			}
			return true;
		}

		public void Unload()
		{
			records = new AvatarArmorEffectData[]{};
		}

		public AvatarArmorEffectData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarArmorEffectData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarArmorEffectData[elemCount];
			for (int i = 0; i < array.Length; i++)
			{
				var record = new AvatarArmorEffectData();
				record.id = stream.ReadInt();
				// Each record's element count is a single byte read just before its elements.
				var eCount = stream.ReadByte();
				var elems = new AvatarArmorEffectElemData[eCount];
				for (int j = 0; j < elems.Length; j++)
				{
					var elem = new AvatarArmorEffectElemData();
					elem.effectName = stream.ReadCompressedUTF8();
					elem.boneType = (EquipmentBoneType)stream.ReadByte();
					stream.ReadVector3(out elem.position);
					// Rotation is stored as three short values, unlike position and scale, which
					// use ReadVector3.
					elem.rotation.x = stream.ReadShort();
					elem.rotation.y = stream.ReadShort();
					elem.rotation.z = stream.ReadShort();
					stream.ReadVector3(out elem.scale);
					elems[j] = elem;
				}
				record.elems = elems;
				array[i] = record;
			}
			// The table is replaced only after all records are read, so an exception midway keeps
			// the old one.
			records = array;
		}
	}
}
