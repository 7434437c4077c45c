/*
 * Loads job weapon unique ability text. Each record carries an id, a separate
 * jobWeaponUniqueAbilityId, a name and an explanation. LoadBinary reads the header and version,
 * then LoadForVersion1 reads the fixed record layout. Other versions and non-text assets leave an
 * empty array. GetById searches by the record id, not by jobWeaponUniqueAbilityId.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブ武器のユニークアビリティのマスタデータ
    /// </summary>
    public class JobWeaponUniqueAbilityData : IdData
    {
        /// <summary>
        /// Read as its own int directly after id; GetById does not search on this field.
        /// </summary>
        public int jobWeaponUniqueAbilityId;
        public string name;
        public string explanation;
    }
    
    public class MasterJobWeaponUniqueAbilityData
    {
        public JobWeaponUniqueAbilityData[] records;
        public MasterJobWeaponUniqueAbilityData()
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
            // An empty array rather than null, so lookups after a failed load find nothing.
            records = new JobWeaponUniqueAbilityData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobWeaponUniqueAbilityData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private void LoadForVersion1(ByteArrayInputStream stream, out JobWeaponUniqueAbilityData[] records)
        {
            int len = stream.ReadInt();
            records = new JobWeaponUniqueAbilityData[len];
        	for (int i=0; i<records.Length; ++i)
        	{
        		JobWeaponUniqueAbilityData data = new JobWeaponUniqueAbilityData();
        		data.id = stream.ReadInt();
        		// Record layout: id int, this second id int, then name and explanation as
        		// compressed UTF-16 strings.
        		data.jobWeaponUniqueAbilityId = stream.ReadInt();
                data.name = stream.ReadCompressedUTF16();
                data.explanation = stream.ReadCompressedUTF16();
        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
