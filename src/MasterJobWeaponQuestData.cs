/*
 * Loads job weapon quest links, where each record maps an id to a quest id and a QuestType of
 * None, Buildup or Awake. Loading follows the shared header and version path, and any failure
 * empties the array. Records can be found by record id through GetById, or by quest id through a
 * linear scan in GetByQuestId.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブ武器のクエストのマスタデータ
    /// </summary>
    public class JobWeaponQuestData : IdData
    {
        public int questId;

        /// <summary>
        /// Read from one byte; by declaration order 0 is None, 1 is Buildup and 2 is Awake, and any
        /// other byte still casts.
        /// </summary>
        public QuestType questType;
        //突破クエストと解放クエストの2つ
        public enum QuestType { None, Buildup, Awake }
    }

    public class MasterJobWeaponQuestData
    {
        public JobWeaponQuestData[] records;
        public MasterJobWeaponQuestData()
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
            // Leaves an empty array after a failed load, so GetByQuestId returns null instead of
            // scanning old data.
            records = new JobWeaponQuestData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobWeaponQuestData GetById(int jobId)
        {
            // The argument is matched against the record id, whatever the parameter is named.
            return MasterHelper.BinarySearch(jobId, records);
        }
        
        //questIdからJobWeaponQuestDataを探す
        public JobWeaponQuestData GetByQuestId(int questId)
        {
            // Checks records in array order and returns the first one with the given quest id, or
            // null if none match, including when the array is empty. A load or Unload must run
            // first, because records is null before either.
            int max = records.Length;
            for (int i = 0; i < max; ++i)
            {
                if (records[i].questId == questId)
                {
                    return records [i];
                }
            }
            return null;
        }
        #endregion // 検索

        #region Load関連
        private void LoadForVersion1(ByteArrayInputStream stream, out JobWeaponQuestData[] records)
        {
            int len = stream.ReadInt();
            records = new JobWeaponQuestData[len];
        	for (int i=0; i<records.Length; ++i)
        	{
        		JobWeaponQuestData data = new JobWeaponQuestData();
        		data.id = stream.ReadInt();
                data.questId = stream.ReadInt();
                // Per record: id int, quest id int, then the quest type as a single byte.
                data.questType = (JobWeaponQuestData.QuestType)stream.ReadByte();
        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
