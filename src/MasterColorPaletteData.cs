/*
 * Reads the dye color palette table from a binary TextAsset into records, each an id and a
 * Color32, and finds an entry by id through GetById. Only format version 1 is read; a missing
 * asset or any other version empties records and makes Load return false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// カラーパレット(染色)マスタデータ
	/// </summary>
	public class MasterColorPaletteData
	{
		public ColorPaletteData[] records;

		public MasterColorPaletteData()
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
			this.records = new ColorPaletteData[0];
		}

		public ColorPaletteData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out ColorPaletteData[] records)
		{
			int recsLength = stream.ReadInt();
			ColorPaletteData[] recs = new ColorPaletteData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ColorPaletteData data = new ColorPaletteData();
				data.id = stream.ReadInt();
				// C# evaluates the four ReadByte calls left to right, so the bytes fill red,
				// green, blue and alpha in file order: bytes 255, 128, 0, 255 give Color32(255,
				// 128, 0, 255).
				data.color = new Color32(stream.ReadByte(), stream.ReadByte(), stream.ReadByte(), stream.ReadByte());
				recs[i] = data;
			}

			records = recs;
		}
	}
}
