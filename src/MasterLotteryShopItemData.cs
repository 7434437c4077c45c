/*
 * Loads lucky lottery shop prize lineups. Each LotteryShopItemLineupData has an id and an array of
 * LotteryShopItemData, one entry per prize. Each prize gives a unique id, a rank type, a
 * match-digit type, gem, KariGold and Zell rewards, and an item reward with its breakthrough level
 * and count. MasterLotteryShopItemData reads these from a versioned binary asset through the
 * shared header and version path. It empties the array on failure and looks up lineups by id.
 */
using globalEnums;
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ラッキーくじショップに並べるアイテム
    /// </summary>
    public class LotteryShopItemData
    {
///<summary>アイテムユニークID</summary>
        public int uniqueId;
///<summary>ランクタイプ</summary>
        public AlstLotteryRankType rankType;
///<summary>照らし合わせ数タイプ</summary>
        public AlstLotteryMatchDigitType matchDigitType;
///<summary>報酬ジェム数</summary>
        public int rewardGem;
///<summary>報酬カリgold数</summary>
        public int rewardKariGold;
///<summary>報酬ゼル数</summary>
        public int rewardZell;
///<summary>報酬アイテムID</summary>
        public int rewardItemId;
///<summary>報酬アイテム突破度</summary>
        public int buildUp;
///<summary>報酬アイテム数</summary>
        public int itemNum;

    }
    
    /// <summary>
    /// ラッキーくじショップに並べるアイテムセット
    /// </summary>
    public class LotteryShopItemLineupData : IdData
    {
        /// <summary>
        /// アイテム1～10等
        /// </summary>
        public LotteryShopItemData[] items;
    }
    
    /// <summary>
    /// ラッキーくじショップのアイテムセットのマスタデータ
    /// </summary>
    public class MasterLotteryShopItemData
    {
        /// <summary>
        /// 全データ配列
        /// </summary>
        public LotteryShopItemLineupData[] records;
        
        #region インスタンス化
        public MasterLotteryShopItemData()
        {
        }
        #endregion // インスタンス化

        #region ロード
        /// <summary>
        /// Anything that is not a TextAsset, null included, empties records and returns false.
        /// </summary>
        public bool Load(Object res)
        {
            TextAsset t = res as TextAsset;
            if (t == null)
            {
                Unload();
                return false;
            }

            return LoadBinary(t.bytes);
        }

        /// <summary>
        /// バイナリファイルのロード
        /// </summary>
        public bool LoadBinary(byte[] data)
        {
            ByteArrayInputStream stream = new ByteArrayInputStream(data);

            // 先頭文字列
            stream.ReadInt();

            // バージョン
            int version = stream.ReadInt();
            // Only version 1 is read; any other value empties records and returns false.
            switch(version)
            {
            case 1:
                LoadForVersion1(stream, out records);
                break;

            default: // 未対応バージョン
                Unload();
                return false;
            }

            return true;
        }

        /// <summary>
        /// ロードしたデータの破棄
        /// </summary>
        public void Unload()
        {
            // An empty array, never null, after a failed load.
            records = new LotteryShopItemLineupData[0];
        }
        #endregion // ロード
		
        #region 検索
        public LotteryShopItemLineupData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out LotteryShopItemLineupData[] records)
        {
            int len = stream.ReadInt();
            records = new LotteryShopItemLineupData[len];
        	for (int i=0; i<len; ++i)
        	{
                LotteryShopItemLineupData data = new LotteryShopItemLineupData();
        		// The lineup id comes first; the nested prize list follows directly after it.
        		data.id = stream.ReadInt();
                
                
                // The prize count is one byte, so a lineup holds 0 to 255 items. A count of 0
                // gives an empty items array, not null.
                int num = stream.ReadByte();
                data.items = new LotteryShopItemData[num];
                for (int n = 0; n < num; ++n)
                {
                    LotteryShopItemData subData = new LotteryShopItemData();
                    // Per prize: uniqueId int, the rank and match-digit types as bytes, then six
                    // ints for gem, KariGold, Zell, item id, breakthrough and item count.
                    subData.uniqueId = stream.ReadInt();
                    // Each byte is cast to its enum without a range check, so any value from 0 to
                    // 255 is accepted.
                    subData.rankType = (AlstLotteryRankType)stream.ReadByte();
                    subData.matchDigitType = (AlstLotteryMatchDigitType)stream.ReadByte();
                    subData.rewardGem = stream.ReadInt();
                    subData.rewardKariGold = stream.ReadInt();
                    subData.rewardZell = stream.ReadInt();
                    subData.rewardItemId = stream.ReadInt();
                    subData.buildUp = stream.ReadInt();
                    subData.itemNum = stream.ReadInt();

                    data.items[n] = subData;
                }
        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
