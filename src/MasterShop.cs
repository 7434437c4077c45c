/*
 * Defines a shop row type and a table that loads those rows from a binary TextAsset, version 1
 * only. The loader reads a length int, a version int and a record count, then reads each row field
 * by field. A wrong asset type or an unknown version leaves an empty array.
 */
namespace Briletro {

	/// <summary>
	/// The id comes from IdData and is the first value read for each row.
	/// </summary>
	public class ShopData : IdData
	{
		public int shopId;
		public string name;
		public int required_item_id;
		public int required_item_count;
		public int quest_reward;
		public ShopData() : base()
		{}
	}

	public class MasterShop
	{
		public ShopData[] records;

		public MasterShop()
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

			default:
				Unload();

				return false;
			}

			return true;
		}

		public void Unload()
		{
			this.records = new ShopData[0];
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out ShopData[] records)
		{
			int recsLength = stream.ReadInt();
			ShopData[] recs = new ShopData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ShopData data = new ShopData();
				data.id = stream.ReadInt();
				data.shopId = stream.ReadInt();
				// The UTF-16 name sits between shopId and the required-item ints, so all later
				// reads depend on it being decoded correctly.
				data.name = stream.ReadCompressedUTF16();
				data.required_item_id = stream.ReadInt();
				data.required_item_count = stream.ReadInt();
				// quest_reward is the last field of a row; the next read starts the following
				// record.
				data.quest_reward = stream.ReadInt();
				recs[i] = data;
			}

			records = recs;
		}
	}

}
