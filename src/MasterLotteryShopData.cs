/*
 * Holds lucky lottery shop entries: a display name, three time strings, a digit pattern, a
 * remaining count, a banner id and a price. The loader stores the times as raw strings.
 * LotteryShopData parses them with DateTime.Parse when asked and caches the start, end and result
 * announcement times as tick counts. IsInnerInterval compares those cached ticks against a tick
 * value from the caller. MasterLotteryShopData loads records through the shared header and version
 * path and looks them up by id.
 */
using System;
using globalEnums;
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ラッキーくじショップマスタデータ
    /// </summary>
    public class LotteryShopData : IdData
    {
        ///<summary>表示名</summary>
        public string name;
        ///<summary>開始時間</summary>
        public string startTimeIntervalString;
        ///<summary>終了時間</summary>
        public string endTimeIntervalString;
        ///<summary>結果発表時間</summary>
        public string resultAnnounceTimeString;
        ///<summary>桁数パターン</summary>
        public LotteryShopDigitPattern digitPattern;
        ///<summary>残数</summary>
        public int residualNumber;
        ///<summary>バナーID</summary>
        public int bannerId;
        ///<summary>購入価格</summary>
        public int costZell;
        
        /// <summary>
        /// 切り替え時間
        /// </summary>
        public DateTime GetStartDateTime()
        {
            // DateTime.Parse uses the current culture and throws FormatException on a string it
            // cannot read, so each of these three getters can throw on bad data.
            return DateTime.Parse(this.startTimeIntervalString);
        }

        /// <summary>
        /// 終了時間
        /// </summary>        
        public DateTime GetEndDateTime()
        {
            return DateTime.Parse(this.endTimeIntervalString);
        }

        /// <summary>
        /// 判定時間
        /// </summary>
        public DateTime GetResultAnnounceDateTime()
        {
            return DateTime.Parse(this.resultAnnounceTimeString);
        }
        
        /// <summary>
        /// Zero means not yet computed. A time that parses to DateTime.MinValue has Ticks 0, so it
        /// is never cached and is parsed again on every call.
        /// </summary>
        private long _startTime=0;
        private long _endTime=0;
        private long _resultAnnounceTime=0;
        
        /// <summary>
        /// 切り替え時間(ticks形式)
        /// ※比較用
        /// </summary>
        public long GetStartTime()
        {
            // Parses on first use; later calls return the cached ticks without parsing again.
            if (this._startTime == 0)
            {
                this._startTime = this.GetStartDateTime().Ticks;
            }
            
            return this._startTime;
        }

        /// <summary>
        /// 終了時間(ticks形式)
        /// ※比較用
        /// </summary>        
        public long GetEndTime()
        {
            if (this._endTime == 0)
            {
                // Caches the end time the same way as the start time, with 0 as the
                // not-yet-computed marker.
                this._endTime = this.GetEndDateTime().Ticks;
            }
            
            return this._endTime;
        }

        /// <summary>
        /// 判定時間(ticks形式)
        /// ※比較用
        /// </summary>
        public long GetResultAnnounceTime()
        {
            if (this._resultAnnounceTime == 0)
            {
                // Cached separately from the start and end times; IsInnerInterval never reads this
                // value.
                this._resultAnnounceTime = this.GetResultAnnounceDateTime().Ticks;
            }
            return this._resultAnnounceTime;
        }
        
        /// <summary>
        ///切り替え時間と終了時間の間にあるかチェック
        /// </summary>
        public bool IsInnerInterval(long targetTime)
        {
            // Both bounds are inclusive. With a start of 10:00 and an end of 12:00, a target of
            // exactly 12:00 returns true and one tick later returns false. The target must be in
            // DateTime ticks.
            if (this.GetStartTime() <= targetTime && targetTime <= this.GetEndTime())
            {
                return true;
            }
            
            return false;
        }
    }
    
    /// <summary>
    /// ラッキーくじショップマスタデータ
    /// </summary>
    public class MasterLotteryShopData
    {
        /// <summary>
        /// 全データ配列
        /// </summary>
        public LotteryShopData[] records;
        
        #region インスタンス化
        public MasterLotteryShopData()
        {
        }
        #endregion // インスタンス化

        #region ロード
        /// <summary>
        /// Written as UnityEngine.Object because, with both System and UnityEngine imported, a bare
        /// Object would be ambiguous.
        /// </summary>
        public bool Load(UnityEngine.Object res)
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
            records = new LotteryShopData[0];
        }
        #endregion // ロード
		
        #region 検索
        public LotteryShopData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out LotteryShopData[] records)
        {
            int len = stream.ReadInt();
            records = new LotteryShopData[len];
        	for (int i=0; i<len; ++i)
        	{
                LotteryShopData data = new LotteryShopData();
        		data.id = stream.ReadInt();
        		data.name = stream.ReadCompressedUTF16();
        		// The three times are compressed UTF-8 strings and are stored unparsed; parsing
        		// waits until the Get...DateTime methods are called.
        		data.startTimeIntervalString = stream.ReadCompressedUTF8();
        		data.endTimeIntervalString = stream.ReadCompressedUTF8();
        		data.resultAnnounceTimeString = stream.ReadCompressedUTF8();
                // The digit pattern and remaining count are single bytes, so residualNumber is at
                // most 255.
                data.digitPattern = (LotteryShopDigitPattern)stream.ReadByte();
                data.residualNumber = stream.ReadByte();
                // The banner id and price follow as ints and end the record.
                data.bannerId = stream.ReadInt();
                data.costZell = stream.ReadInt();
        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
