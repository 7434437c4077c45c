/*
 * Reads daily banner master records from a binary TextAsset. Load checks the asset type and
 * LoadBinary checks the version; on either failure, records becomes an empty array and false is
 * returned, while version 1 data is parsed by LoadForVersion1.
 */
using UnityEngine;
using System;

namespace Briletro
{
    public class DailyBannerData : IdData
    {
        public int categoryId;
        public string bannerFileName;
        public string infoId;
        public DateTime beginTime;      // 対象日付の開始時刻
        public DateTime endTime;        // 対象日付の終了時刻
        /// <summary>
        /// LoadForVersion1 does not read this field, so it stays 0.
        /// </summary>
        public int iconId;
    }

    public class MasterDailyBannerData
    {
        public DailyBannerData[] records;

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

            // The leading int is read only to move past it; the second int selects the layout.
            stream.ReadInt();

            int version = stream.ReadInt();
            switch (version)
            {
                case 1:
                    LoadForVersion1(stream, out records);
                    break;
                default:
                    Unload();
                    return false;
            }

            return true;
        }


        public void Unload()
        {
            records = new DailyBannerData[0];
        }

        private static void LoadForVersion1(ByteArrayInputStream stream, out DailyBannerData[] records)
        {
            // The data holds a count followed by fixed-order fields for each record. A bad date
            // string makes DateTime.Parse throw, and because records is assigned only at the end,
            // it then keeps its previous value.
            int num = stream.ReadInt();

            DailyBannerData[] workRecords = new DailyBannerData[num];

            for (int i = 0; i < num; i++)
            {
                DailyBannerData data = new DailyBannerData();
                data.id = stream.ReadInt();
                data.categoryId = stream.ReadInt();
                data.bannerFileName = stream.ReadCompressedUTF8();
                data.infoId = stream.ReadCompressedUTF8();
                data.beginTime = DateTime.Parse(stream.ReadCompressedUTF8());
                data.endTime = DateTime.Parse(stream.ReadCompressedUTF8());

                workRecords[i] = data;
            }
            records = workRecords;
        }
    }
}
