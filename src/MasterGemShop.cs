/*
 * Reads the gem shop product table from a binary TextAsset into records, using the same header
 * (length, then version) and per-version dispatch as the other master loaders. Version 1 records
 * stop after the icon id and get zero banner and information ids, while version 2 reads both ids
 * as two further ints. Any input that is not a TextAsset, and any unsupported version, leaves
 * records as an empty array.
 */
namespace Briletro {

	public class MasterGemShop
	{
		public GemShopData[] records;

		public MasterGemShop()
		{
		}

		public bool Load(UnityEngine.Object res)
		{
			UnityEngine.TextAsset textAsset = (res as UnityEngine.TextAsset);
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

				case 2:
					LoadForVersion2(stream, out this.records);
				break;

				default:
					// Clearing records before returning false means callers never see rows from an
					// earlier load after a failed reload.
					Unload();

					return false;
			}

			return true;
		}

		public void Unload()
		{
			records = new GemShopData[0];
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out GemShopData[] records)
		{
			int recsLength = stream.ReadInt();
			GemShopData[] recs = new GemShopData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				GemShopData data = new GemShopData();
				data.id = stream.ReadInt();
				// productId is read as compressed UTF-8 and name as compressed UTF-16, so each
				// string must be decoded with the matching reader at this position.
				data.productId = stream.ReadCompressedUTF8();
				data.num = stream.ReadInt();
				data.price = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.iconId = stream.ReadInt();

				// The version 1 layout has no banner or information fields, so both are set to
				// zero.
				data.bannerId = 0;
				data.informationId = 0;
				recs[i] = data;
			}

			records = recs;
		}

		private static void LoadForVersion2(ByteArrayInputStream stream, out GemShopData[] records)
		{
			int recsLength = stream.ReadInt();
			GemShopData[] recs = new GemShopData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				GemShopData data = new GemShopData();
				data.id = stream.ReadInt();
				data.productId = stream.ReadCompressedUTF8();
				data.num = stream.ReadInt();
				data.price = stream.ReadInt();
				data.name = stream.ReadCompressedUTF16();
				data.iconId = stream.ReadInt();
				// Version 2 appends these two ints after iconId; the earlier fields keep the
				// version 1 order.
				data.bannerId = stream.ReadInt();
				data.informationId = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}

}
