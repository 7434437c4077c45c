/*
 * Loads the bottom-piece master table from a binary TextAsset and looks records up by id. Its four
 * versioned layouts match the armor master's field for field but build AvatarBottomData records.
 * LoadBinary reads a header int and a version int, then dispatches; an unknown version or missing
 * asset leaves an empty table and returns false. records stays null until a load or Unload runs.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarBottomData
	{
		public AvatarBottomData[] records;

		public bool Load(UnityEngine.Object res)
		{
			var asset = res as TextAsset;
			// A null or non-TextAsset resource clears any earlier table.
			if (asset == null) {
				Unload();
				return false;
			}
			return LoadBinary(asset.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			var stream = new ByteArrayInputStream(data);
			// The header is consumed only to reach the version; it is not validated.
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
			// Unknown versions empty the table and return false.
			default:
				Unload();
				return false;
			}
			return true;
		}

		public void Unload()
		{
			records = new AvatarBottomData[]{};
		}

		public AvatarBottomData GetById(int id)
		{
			// The loaders never sort, so this binary search relies on the file storing ids in
			// ascending order.
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarBottomData[] records)
		{
			// Version 1 per record: id, model, texture, physics bone, color byte, armor type byte,
			// height float, flags byte; the read order must match the file.
			var elemCount = stream.ReadInt();
			var array = new AvatarBottomData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarBottomData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// No utility texture in this format; the empty string makes HasUtilityTexture
				// return false.
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// One sub color slot exists but no value is read, so it stays 0.
				elem.subColorIds = new int[1];
				array[i] = elem;
			}
			// Assigned only after the loop, so an exception partway keeps the previous table.
			records = array;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out AvatarBottomData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarBottomData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarBottomData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// Version 2 reads exactly one sub color id int after the flags byte.
				elem.subColorIds = new int[1];
				for (int j = 0; j < elem.subColorIds.Length; j++)
				{
					elem.subColorIds[j] = stream.ReadInt();
				}
				array[i] = elem;
			}
			records = array;
		}

		private static void LoadForVersion3(ByteArrayInputStream stream, out AvatarBottomData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarBottomData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarBottomData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				elem.utilityTextureName = string.Empty;
				elem.physicsBoneName = stream.ReadCompressedUTF8();
				elem.colorBit = stream.ReadByte();
				elem.armorType = (ArmorType)stream.ReadByte();
				elem.heightOffset = stream.ReadFloat();
				elem.flags = (AvatarArmorFlag)stream.ReadByte();
				// Version 3 stores a one-byte count before the sub color ids; zero yields an empty
				// array.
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

		private static void LoadForVersion4(ByteArrayInputStream stream, out AvatarBottomData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarBottomData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarBottomData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// Version 4 inserts the utility texture name before the physics bone name.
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
