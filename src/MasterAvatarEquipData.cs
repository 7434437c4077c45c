/*
 * Loads equipment bone placements from a binary TextAsset in one of two layouts and looks them up
 * by id; other versions or a missing asset empty the table. Each record gets two-entry offset,
 * rotation and scale arrays, which AvatarEquipData's gender getters index.
 */
using System;
using UnityEngine;

namespace Briletro
{
	public class MasterAvatarEquipData
	{
		public AvatarEquipData[] records;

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
			// The header is read to advance the stream and is not checked.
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
			default:
				Unload();
				return false;
			}
			return true;
		}

		public void Unload()
		{
			records = new AvatarEquipData[]{};
		}

		public AvatarEquipData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out AvatarEquipData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarEquipData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarEquipData();
				elem.id = stream.ReadInt();
				elem.equipmentBoneType = (EquipmentBoneType)stream.ReadByte();
				elem.boneName = stream.ReadCompressedUTF8();
				elem.offsets = new Vector3[2];
				elem.rotations = new Vector3[2];
				elem.scales = new Vector3[2];
				// Entries are read interleaved per gender, index 0 then 1: an offset vector, then
				// three rotation shorts.
				for (int j = 0; j < elem.offsets.Length; j++)
				{
					stream.ReadVector3(out elem.offsets[j]);
					elem.rotations[j].x = stream.ReadShort();
					elem.rotations[j].y = stream.ReadShort();
					elem.rotations[j].z = stream.ReadShort();
					// Version 1 stores no scale, so each entry gets Vector3.one.
					elem.scales[j] = Vector3.one;
				}
				array[i] = elem;
			}
			// The table is replaced only after every record is read.
			records = array;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out AvatarEquipData[] records)
		{
			var elemCount = stream.ReadInt();
			var array = new AvatarEquipData[elemCount];
			for (int i = 0; i < elemCount; i++)
			{
				var elem = new AvatarEquipData();
				elem.id = stream.ReadInt();
				elem.equipmentBoneType = (EquipmentBoneType)stream.ReadByte();
				elem.boneName = stream.ReadCompressedUTF8();
				elem.offsets = new Vector3[2];
				elem.rotations = new Vector3[2];
				elem.scales = new Vector3[2];
				for (int j = 0; j < elem.offsets.Length; j++)
				{
					stream.ReadVector3(out elem.offsets[j]);
					elem.rotations[j].x = stream.ReadShort();
					elem.rotations[j].y = stream.ReadShort();
					elem.rotations[j].z = stream.ReadShort();
					// Version 2 appends a scale vector to each entry after its rotation.
					stream.ReadVector3(out elem.scales[j]);
				}
				array[i] = elem;
			}
			records = array;
		}
	}
}
