/*
 * Loads job weapon item records. Each record ties a weapon to a display item id, a level, a job id
 * and a unique ability effect id; from version 2 it also holds the breakthrough requirement and
 * its costs. LoadBinary reads a header int and a version int, then LoadForVersion1 or
 * LoadForVersion2 reads the records. The two layouts share their first five fields, and version 2
 * appends nine ints. Unknown versions and non-text assets leave an empty array, and GetById
 * searches the result.
 */
using UnityEngine;

namespace Briletro
{
    /// <summary>
    /// ジョブ武器アイテムのマスタデータ
    /// </summary>
    public class JobWeaponItemData : IdData
    {
        /// <summary>
        /// 武器名称を表示するためのマスターが入っているジョブアイテムのマスターID
        /// 見た目でResソースを探すためのID
        /// </summary>
        public int buildedItemMstId;

        /// <summary>
        /// 武器レベル
        /// </summary>
        public byte level;

        /// <summary>
        /// In every version both ids are read as ints right after the level byte.
        /// </summary>
        public int equippedJobId;
        public int jobUniqueAbilityEffectId;

        //必要な突破度合い
        public int needBuildup;
        
        //突破に必要なお金
        public int costZell;

        //アイテムIDと個数 X3
        public int costItemId1;
        /// <summary>
        /// The cost slots pair by number: costItemId1 goes with costItemNum1, and so on. Version 1
        /// data leaves all six at 0.
        /// </summary>
        public int costItemNum1;
        public int costItemId2;
        public int costItemNum2;
        public int costItemId3;
        public int costItemNum3;
    }
    
    public class MasterJobWeaponItemData
    {
        /// <summary>
        /// Null before the first Load or Unload, and an empty array after a failed load.
        /// </summary>
        public JobWeaponItemData[] records;
        public MasterJobWeaponItemData()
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
            // The two versions differ only in trailing fields. A version 1 file therefore yields
            // records whose needBuildup, costZell and cost slots stay at their default of 0.
            switch(version)
            {
            case 1:
                LoadForVersion1(stream, out records);
                break;
            case 2:
                LoadForVersion2(stream, out records);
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
            // Replaces the array with an empty one, so GetById searches nothing rather than stale
            // records.
            records = new JobWeaponItemData[0];
        }
        #endregion // ロード
		
        #region 検索
        public JobWeaponItemData GetById(int id)
        {
            return MasterHelper.BinarySearch(id, records);
        }
        #endregion // 検索

        #region Load関連
        private void LoadForVersion1(ByteArrayInputStream stream, out JobWeaponItemData[] records)
        {
            int len = stream.ReadInt();
            records = new JobWeaponItemData[len];
        	for (int i=0; i<records.Length; ++i)
        	{
        		JobWeaponItemData data = new JobWeaponItemData();
        		data.id = stream.ReadInt();
        		data.buildedItemMstId = stream.ReadInt();
                // The level is one byte (0 to 255), which matches the byte field.
                data.level = stream.ReadByte();
                data.equippedJobId = stream.ReadInt();
                data.jobUniqueAbilityEffectId = stream.ReadInt();

        		records[i] = data;
        	}
        }

        private void LoadForVersion2(ByteArrayInputStream stream, out JobWeaponItemData[] records)
        {
            int len = stream.ReadInt();
            records = new JobWeaponItemData[len];
        	for (int i=0; i<records.Length; ++i)
        	{
        		JobWeaponItemData data = new JobWeaponItemData();
        		data.id = stream.ReadInt();
        		data.buildedItemMstId = stream.ReadInt();
                data.level = stream.ReadByte();
                data.equippedJobId = stream.ReadInt();
                data.jobUniqueAbilityEffectId = stream.ReadInt();
                // After the version 1 fields, version 2 reads the breakthrough requirement, the
                // money cost and then three item id/count pairs, in that order. Reading them in
                // any other order would shift every later value, and later records too.
                data.needBuildup = stream.ReadInt();
                data.costZell = stream.ReadInt();
                data.costItemId1 = stream.ReadInt();
                data.costItemNum1 = stream.ReadInt();
                data.costItemId2 = stream.ReadInt();
                data.costItemNum2 = stream.ReadInt();
                data.costItemId3 = stream.ReadInt();
                data.costItemNum3 = stream.ReadInt();

        		records[i] = data;
        	}
        }
        #endregion // Load関連
    }
}
