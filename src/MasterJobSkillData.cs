/*
 * Holds the job skill master table, where each record is an id plus an array of levels and each
 * level lists skill ids. Load takes the bytes of a TextAsset and passes them to LoadBinary.
 * LoadBinary skips a leading int, reads a version int and runs the reader for that version. A
 * non-text asset or an unknown version leaves an empty array through Unload. GetById then searches
 * whatever array the last load left.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブスキルマスタデータ
    /// </summary>
    public class MasterJobSkillData
    {
        /// <summary>
        /// ジョブスキル配列
        /// </summary>
        public JobSkillData[] records;

        #region インスタンス化
        public MasterJobSkillData()
		{
		}
		#endregion // インスタンス化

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
            // The stream is read strictly in sequence, so both header ints must be consumed before
            // the version reader starts on the record count.
            ByteArrayInputStream stream = new ByteArrayInputStream(data);

            // 先頭文字列
            stream.ReadInt();

            // バージョン
            int version = stream.ReadInt();
            // Only version 1 is understood. Records is replaced only by a successful read; any
            // other version empties it and returns false.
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
            // Assigns an empty array rather than null, so lookups and loops see zero records after
            // a failed load.
            records = new JobSkillData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobSkillData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out JobSkillData[] records)
        {
            // Record layout is id, level count, then for each level its level number, a skill
            // count and that many skill ids. Example: len 1, id 7, one level, level 2, count 2,
            // ids 10 and 11 give one record whose levels[0].skillIds is {10, 11}.
            int  len = stream.ReadInt();
            records = new JobSkillData[len];
            for (int i = 0; i < len; ++i)
            {
                JobSkillData data = new JobSkillData();
                data.id = stream.ReadInt();

                int levelCount = stream.ReadInt();
                data.levels = new JobSkillLevelData[levelCount];
                for (int n = 0; n < levelCount; ++n)
                {
                    JobSkillLevelData levelData = new JobSkillLevelData();
                    levelData.level = stream.ReadInt();

                    int skillCount = stream.ReadInt();
                    levelData.skillIds = new int[skillCount];
                    for (int j = 0; j < skillCount; ++j)
                    {
                        levelData.skillIds[j] = stream.ReadInt();
                    }

                    data.levels[n] = levelData;
                }

                records[i] = data;
            }
        }
        #endregion // Load関連
    }
}
