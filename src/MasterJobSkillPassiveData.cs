/*
 * Loads job passive skill entries from a versioned binary asset into SkillData records tagged
 * JOB_SKILL_PASSIVE. The file also declares JobSkillPassiveData, which has job id, name,
 * explanation and buff id fields. Load and LoadBinary follow the same path as the other master
 * tables: a skipped header int, a version check, and Unload on failure. GetById searches the
 * loaded SkillData array.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブスキルのパッシブスキルのマスタデータ
    /// </summary>
    public class JobSkillPassiveData : IdData
    {
        /// <summary>
        /// ジョブID
        /// </summary>
        public int jobId;
        
        public string name;
        public string explanation;

        public int passiveBuffId;
    }

    public class MasterJobSkillPassiveData
    {
        /// <summary>
        /// The element type is SkillData. Each entry read here gets its type set to
        /// JOB_SKILL_PASSIVE.
        /// </summary>
        public SkillData[] records;
        public MasterJobSkillPassiveData()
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
            // Version 1 is the only layout read; any other value empties records and returns
            // false.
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
            // Leaves an empty SkillData array, never null, after a failed load.
            records = new SkillData[0];
        }
        #endregion // ロード
		
        #region 検索
        public SkillData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private static void LoadForVersion1(ByteArrayInputStream stream, out SkillData[] records)
        {
            int  len = stream.ReadInt();
            records = new SkillData[len];
            for (int i = 0; i < len; ++i)
            {
                SkillData data = new SkillData();
                // The type tag is not stored in the file; it is assigned here for every record.
                data.type = SkillData.SkillDataType.JOB_SKILL_PASSIVE;
                data.id = stream.ReadInt();
                // The job id is a single byte, so it ranges from 0 to 255.
                data.jobId = stream.ReadByte();
                // Name and explanation are two consecutive compressed UTF-16 strings, followed by
                // the passive buff id as an int.
                data.name = stream.ReadCompressedUTF16();
                data.explanation = stream.ReadCompressedUTF16();
                data.passiveBuffId = stream.ReadInt();

                records[i] = data;
            }
        }
        #endregion // Load関連
    }
}
