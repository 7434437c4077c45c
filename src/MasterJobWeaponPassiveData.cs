/*
 * Loads job weapon passive entries from a versioned binary asset; each entry is an id, a
 * JobWeaponAbilityGroup value and a name. Load and LoadBinary use the same header, version check
 * and Unload-on-failure path as the other master tables. GetById searches the loaded array by id.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブ武器のパッシブスキルのマスタデータ
    /// </summary>
    public class JobWeaponPassiveData : IdData
    {
        //1人しかつけられないようにする場合のグループID
        public JobWeaponAbilityGroup groupId;
        public string name;
    }

    public class MasterJobWeaponPassiveData
    {
        /// <summary>
        /// Null before any Load or Unload, and an empty array after a failed one.
        /// </summary>
        public JobWeaponPassiveData[] records;
        public MasterJobWeaponPassiveData()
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
            // Only version 1 exists; any other value empties records and returns false.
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
            records = new JobWeaponPassiveData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobWeaponPassiveData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private void LoadForVersion1(ByteArrayInputStream stream, out JobWeaponPassiveData[] records)
        {
            int len = stream.ReadInt();
            records = new JobWeaponPassiveData[len];
        	for (int i=0; i<records.Length; ++i)
        	{
        		JobWeaponPassiveData data = new JobWeaponPassiveData();
        		data.id = stream.ReadInt();
        		// The group is stored as an int and cast straight to the enum, so any int in the
        		// file becomes a group value, whether or not the enum names it.
        		data.groupId = (JobWeaponAbilityGroup)stream.ReadInt();
                // The name follows the group as a compressed UTF-16 string and is the last field
                // of each record.
                data.name = stream.ReadCompressedUTF16();

        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
