/*
 * Decodes a binary shop banner table from a Unity TextAsset into records found by id through
 * MasterHelper.BinarySearch. Each record holds a category, a view id, a banner id and a begin and
 * end time. A missing asset or a version other than 1 empties records and returns false.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// ショップバナーマスタデータ
	/// </summary>
	public class MasterShopBannerData
	{
		public ShopBannerData[] records;

		public MasterShopBannerData()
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
			this.records = new ShopBannerData[0];
		}

		public ShopBannerData GetById(int id)
		{
			return MasterHelper.BinarySearch(id, this.records);
		}

		private static void LoadForVersion1(ByteArrayInputStream stream, out ShopBannerData[] records)
		{
			int recsLength = stream.ReadInt();
			ShopBannerData[] recs = new ShopBannerData[recsLength];
			for (int i = 0; i < recsLength; i++)
			{
				ShopBannerData data = new ShopBannerData();
				data.id = stream.ReadInt();
				// The category int is cast to ShopBannerCategory without checking that it names a
				// defined value.
				data.bannerCategory = (ShopBannerCategory)stream.ReadInt();
				data.viewId = stream.ReadInt();
				data.bannerId = stream.ReadInt();
				// The begin and end times are kept as the UTF-8 strings read from the file;
				// nothing here parses or checks them.
				data.beginTime = stream.ReadCompressedUTF8();
				data.endTime = stream.ReadCompressedUTF8();
				recs[i] = data;
			}

			records = recs;
		}
	}
}
