/*
 * Loads per-job status growth tables. Each JobStatusData record is an id with an array of
 * JobStatusLevelData, one entry per level, holding the level number, the experience needed for the
 * next level and a base parameter block. Load passes the bytes of a TextAsset to LoadBinary, which
 * checks the version and runs the matching reader. Any failure leaves an empty array, and GetById
 * looks up a record in that array by id.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブステータスのレベル別データ
    /// </summary>
    public class JobStatusLevelData
    {
        /// <summary>
        /// レベル
        /// </summary>
        public int level;
        /// <summary>
        /// 次のレベルまでの経験値
        /// </summary>
        public int nextExp;

        /// <summary>
        /// ステータス基礎パラメータ
        /// </summary>
        public CharacterStatusBaseParameter baseParameter = new CharacterStatusBaseParameter();
    }

    /// <summary>
    /// ジョブステータスのマスタデータ
    /// </summary>
    public class JobStatusData : IdData
    {
        /// <summary>
        /// レベル別配列
        /// </summary>
        public JobStatusLevelData[] levels;
    }

    public class MasterJobStatusData
    {
        /// <summary>
        /// Null until the first Load or Unload has run. After that it is never null, and it is
        /// empty after any failed load.
        /// </summary>
        public JobStatusData[] records;
        public MasterJobStatusData()
        {
        }

        #region ロード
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
            // Only version 1 is read; any other version empties records and returns false.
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
            records = new JobStatusData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobStatusData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out JobStatusData[] records)
        {
            int  len = stream.ReadInt();
            records = new JobStatusData[len];
            for (int i = 0; i < len; ++i)
            {
                JobStatusData data = new JobStatusData();
                data.id = stream.ReadInt();

                // Per record: id, then a level count, then for each level the level number, the
                // next-level exp and the base parameter block, all read in sequence.
                int num = stream.ReadInt();
                data.levels = new JobStatusLevelData[num];
                for (int n = 0; n < num; ++n)
                {
                    JobStatusLevelData levelData = new JobStatusLevelData();
                    levelData.level = stream.ReadInt();
                    levelData.nextExp = stream.ReadInt();
                    // Read assigns the out argument, overwriting the field initializer's instance
                    // with whatever Read sets. It also consumes the parameter bytes, so the next
                    // level or record starts at the correct stream position.
                    CharacterStatusBaseParameter.Read(stream, out levelData.baseParameter);

                    data.levels[n] = levelData;
                }

                records[i] = data;
            }
        }
        #endregion // Load関連
    }
}
