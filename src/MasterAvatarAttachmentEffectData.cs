/*
 * Loads the attachment effect master table from a binary TextAsset and finds records by id. Only
 * version 1 is understood; other versions or a missing asset leave an empty table and a false
 * result. Each record holds a byte-counted list of effect elements placed on attachment locators.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarAttachmentEffectData
	{
		public AvatarAttachmentEffectData[] records;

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
			// The header is skipped without being checked.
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
			records = new AvatarAttachmentEffectData[]{};
		}

		public AvatarAttachmentEffectData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarAttachmentEffectData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarAttachmentEffectData[elemCount];
			for (int i = 0; i < array.Length; i++)
			{
				var record = new AvatarAttachmentEffectData();
				record.id = stream.ReadInt();
				// This byte gives how many elements follow for this record.
				var eCount = stream.ReadByte();
				var elems = new AvatarAttachmentEffectElemData[eCount];
				for (int j = 0; j < elems.Length; j++)
				{
					var elem = new AvatarAttachmentEffectElemData();
					elem.effectName = stream.ReadCompressedUTF8();
					// The bone type byte is cast straight to the enum; values other than the two
					// locators give an empty bone name later.
					elem.boneType = (AvatarAttachmentEffectBoneType)stream.ReadByte();
					stream.ReadVector3(out elem.position);
					// Rotation comes as three shorts, not as a vector like position and scale.
					elem.rotation.x = stream.ReadShort();
					elem.rotation.y = stream.ReadShort();
					elem.rotation.z = stream.ReadShort();
					stream.ReadVector3(out elem.scale);
					elems[j] = elem;
				}
				record.elems = elems;
				array[i] = record;
			}
			// Assigned last, so a failed read leaves the previous records untouched.
			records = array;
		}
	}
}
