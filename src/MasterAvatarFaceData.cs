/*
 * Loads the face master table from a binary TextAsset in one of three layouts and looks records up
 * by id. LoadBinary skips a header int, reads the version and dispatches; an unknown version or
 * missing asset empties the table and returns false. Later versions add flags and then a utility
 * texture name.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarFaceData
	{
		public AvatarFaceData[] records;

		public bool Load(UnityEngine.Object res)
		{
			var asset = res as TextAsset;
			if (asset == null) {
				Unload();
				return false;
			}
			return LoadBinary(asset.bytes);
		}

		public bool LoadBinary(byte[] data)
		{
			var stream = new ByteArrayInputStream(data);
			// The header is consumed but never checked.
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
			// Unknown versions leave an empty table and a false result.
			default:
				Unload();
				return false;
			}
			return true;
		}

		public void Unload()
		{
			records = new AvatarFaceData[]{};
		}

		public AvatarFaceData GetById(int id)
		{
			// The loaders keep file order, so the binary search relies on ids being stored
			// ascending.
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarFaceData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarFaceData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarFaceData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// Version 1 has no utility texture or flags; the empty name makes
				// HasUtilityTexture false, and flags stays 0, so blinking is enabled.
				elem.utilityTextureName = string.Empty;
				elem.facialName = stream.ReadCompressedUTF8();
				array[i] = elem;
			}
			records = array;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out AvatarFaceData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarFaceData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarFaceData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				elem.utilityTextureName = string.Empty;
				elem.facialName = stream.ReadCompressedUTF8();
				// Version 2 adds a flags byte after the facial name.
				elem.flags = (AvatarFaceFlag)stream.ReadByte();
				array[i] = elem;
			}
			records = array;
		}

		private static void LoadForVersion3(ByteArrayInputStream stream, out AvatarFaceData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarFaceData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarFaceData();
				elem.id = stream.ReadInt();
				elem.modelName = stream.ReadCompressedUTF8();
				elem.textureName = stream.ReadCompressedUTF8();
				// Version 3 inserts the utility texture name between the texture and facial names.
				elem.utilityTextureName = stream.ReadCompressedUTF8();
				elem.facialName = stream.ReadCompressedUTF8();
				elem.flags = (AvatarFaceFlag)stream.ReadByte();
				array[i] = elem;
			}
			// Assigned only after all records are read, so a failed read keeps the old table.
			records = array;
		}
	}
}
