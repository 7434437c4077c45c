/*
 * Reads the coordinate table from a binary TextAsset. Each record is an id with the asset paths
 * for a model, its textures, physics bones, motion, animation group and skeleton, plus a hit bone
 * name. Load and LoadBinary accept only format version 1; a missing asset or another version
 * empties records and returns false. GetById looks a record up by id.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// コーディネートマスタデータ: the whole-model coordinates (monsters, mounts, NPCs) by id.
	/// </summary>
	public class MasterCoordinateData
	{
		/// <summary>
		/// Starts as an empty array, so records is never null, even before the first load.
		/// </summary>
		public CoordinateData[] records = new CoordinateData[0];

		public MasterCoordinateData()
		{
		}

		/// <summary>
		/// A null or non-TextAsset resource leaves records as an empty array and returns false.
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

			switch (version)
			{
			case 1:
				LoadForVersion1(stream, out this.records);
				break;

			default:
				Unload();
				return false;
			}

			return true;
		}

		public void Unload()
		{
			this.records = new CoordinateData[0];
		}

		public CoordinateData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out CoordinateData[] records)
		{
			int recsLength = stream.ReadInt();
			CoordinateData[] recs = new CoordinateData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				CoordinateData data = new CoordinateData();
				data.id = stream.ReadInt();
				// The eight strings are read in this fixed order; any field added or moved here
				// must match its place in the file.
				data.modelPath = stream.ReadCompressedUTF8();
				data.texturePath = stream.ReadCompressedUTF8();
				data.utilityTexturePath = stream.ReadCompressedUTF8();
				data.physicsBonePath = stream.ReadCompressedUTF8();
				data.motionPath = stream.ReadCompressedUTF8();
				data.animationGroupPath = stream.ReadCompressedUTF8();
				data.skeletonPath = stream.ReadCompressedUTF8();
				data.hitBoneName = stream.ReadCompressedUTF8();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
