/*
 * Loads ticket gacha rows from a binary TextAsset (version 1 only) and offers lookup by id. Failed
 * loads reset records to an empty array.
 */
namespace Briletro {

	public class MasterTicketGacha
	{
		public TicketGachaData[] records;

		public MasterTicketGacha()
		{
		}

		/// <summary>
		/// Delegates to MasterHelper.BinarySearch over records, which keeps the order the rows had
		/// in the file.
		/// </summary>
		public TicketGachaData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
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
			this.records = new TicketGachaData[0];
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out TicketGachaData[] records)
		{
			int recsLength = stream.ReadInt();
			TicketGachaData[] recs = new TicketGachaData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				TicketGachaData data = new TicketGachaData();
				data.id = stream.ReadInt();
				// name is compressed UTF-16 but url, read last, is compressed UTF-8, so the two
				// string reads are not interchangeable.
				data.name = stream.ReadCompressedUTF16();
				data.num = stream.ReadInt();
				data.gacha_icon_id = stream.ReadInt();
				data.url = stream.ReadCompressedUTF8();
				recs[i] = data;
			}

			records = recs;
		}
	}

}
