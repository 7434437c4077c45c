/*
 * Loads the armor master table from a binary TextAsset and looks records up by id. Load hands the
 * asset's bytes to LoadBinary, which reads a header int and a version int and dispatches to one of
 * four per-version readers. The readers differ only in which fields the stream carries and fill
 * defaults for the rest. A missing asset or unknown version leaves an empty table, and records
 * stays null until some load or Unload runs.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarArmorData
	{
		public AvatarArmorData[] records;
		
		public bool Load(UnityEngine.Object res)
		{
			var asset = res as TextAsset;
			// A null or non-TextAsset resource clears the table rather than keeping older records.
			if (asset == null) {
				Unload();
				return false;
			}
			return LoadBinary(asset.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			var stream = new ByteArrayInputStream(data);
			// The header is read only to advance the stream; its value is never checked.
			var header = stream.ReadInt();
			var version = stream.ReadInt();
			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out records);
				break;
			case 2:
				LoadForVersion2(stream, out records);
				break;
			case 3:
				LoadForVersion3(stream, out records);
				break;
			case 4:
				LoadForVersion4(stream, out records);
				break;
			// An unknown version empties the table and returns false without reading further.
			default:
				Unload();
				return false;
			}
			return true;
		}

		public void Unload()
		{
			records = new AvatarArmorData[]{};
		}

		public AvatarArmorData GetById(int id)
		{
			// The loaders keep records in file order and never sort them, so this binary search
			// depends on the file listing ids in ascending order.
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarArmorData[] records)
		{
			// Version 1 layout per record: id, model, texture, physics bone, color byte, armor
			// type byte, height float, flags byte; reads must keep this order to match the file.
			var elemCount = stream.ReadInt();
			var array = new AvatarArmorData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarArmorData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// Version 1 carries no utility texture name, so an empty string makes
				// HasUtilityTexture return false.
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// One sub color slot is allocated but nothing is read, so subColorIds[0] stays 0.
				elem.subColorIds = new int[1];
				array[i] = elem;
			}
			// records is assigned only after every element is read, so an exception midway leaves
			// the previous table in place.
			records = array;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out AvatarArmorData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarArmorData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarArmorData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// Version 2 adds exactly one sub color id int after the flags byte.
				elem.subColorIds = new int[1];
				for (int j = 0; j < elem.subColorIds.Length; j++)
				{
					elem.subColorIds[j] = stream.ReadInt();
				}
				array[i] = elem;
			}
			records = array;
		}

		private static void LoadForVersion3(ByteArrayInputStream stream, out AvatarArmorData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarArmorData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarArmorData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// Version 3 prefixes the sub color ids with a one-byte count; a count of 0 gives
				// an empty array.
				var subColorIdCount = (int)stream.ReadByte();
				elem.subColorIds = new int[subColorIdCount];
				for (int j = 0; j < elem.subColorIds.Length; j++)
				{
					elem.subColorIds[j] = stream.ReadInt();
				}
				array[i] = elem;
			}
			records = array;
		}

		private static void LoadForVersion4(ByteArrayInputStream stream, out AvatarArmorData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarArmorData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarArmorData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// Version 4 adds the utility texture name between the texture and physics bone
				// names.
				elem.utilityTextureName = stream.ReadCompressedUTF8();
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				var subColorIdCount = (int)stream.ReadByte();
				elem.subColorIds = new int[subColorIdCount];
				for (int j = 0; j < elem.subColorIds.Length; j++)
				{
					elem.subColorIds[j] = stream.ReadInt();
				}
				array[i] = elem;
			}
			records = array;
		}
	}
}
