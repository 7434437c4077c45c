/*
 * Keeps one display entry per job of the player for the job weapon menu, built in the constructor
 * from the player's job list, the job weapon master table and the bag. Each entry starts as the
 * job's level-1 weapon marked unowned and is replaced by the first owned weapon of that job; its
 * build-up availability is then computed. The filter methods return new lists that hold the same
 * entry objects and set their enable flags. The Update methods patch entries in place after a
 * build-up, receive or discard, so the menu can refresh without a rebuild.
 */
using System.Collections.Generic;

namespace Briletro
{
    public class UIJobWeaponDataList
    {
        public const int MaxLevel = 5;
        /// <summary>
        /// Splits the filters by master weapon level: an owned, unequipped weapon below 4 appears
        /// in Discard, while one at 4 or above appears in ReSelection instead, so a level-3 weapon
        /// is discardable and a level-4 one is not.
        /// </summary>
        public const int SlotOpenLevel = 4; // この値Lvになった時にセットを可能にする
        public const int IndexToLerningLevelOffset = 2; // indexから習得Lvへ変更
        public const int FirstLevel = 1;

        private List<UIJobWeaponItemData> _data;
        private MasterDatas _masterData;
        private UserData _userData;
        private SaveData _saveData;

        //---------------------------------
        //public

        public UIJobWeaponDataList(MasterDatas masterData, UserData userData, SaveData saveData)
        {
            _masterData = masterData;
            _userData = userData;
            _saveData = saveData;

            _data = new List<UIJobWeaponItemData>();

            CreateJobWeaponData();

            //フィルタは外で行う
        }

        public List<UIJobWeaponItemData> GetJobWeaponDataList()
        {
            // Returns the stored list itself, with no filtering.
            return _data;
        }

        public List<UIJobWeaponItemData> GetJobWeaponDataList(LegacyUIJobWeaponItemList.ListType type)
        {
            switch (type)
            {
                case LegacyUIJobWeaponItemList.ListType.BuildUp:
                    return FilterListTypeBuildUp();
                case LegacyUIJobWeaponItemList.ListType.Discard:
                    return FilterListTypeDiscard();
                case LegacyUIJobWeaponItemList.ListType.Receive:
                    return FilterListTypeReceive();
                case LegacyUIJobWeaponItemList.ListType.ReSelection:
                    return FilterListTypeReSelection();
                default:
                    break;
            }
            // Any other list type gets the unfiltered stored list.
            return _data;
        }

        private List<UIJobWeaponItemData> FilterListTypeBuildUp()
        {
            List<UIJobWeaponItemData> list = new List<UIJobWeaponItemData>();

            // Entries are added by reference, so the enable flag set here is also seen by every
            // other holder of the same entry.
            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];

                if (!d.isHave)
                {
                    continue;
                }

                // Rank 5 weapons are left out of the build-up list; other owned weapons are listed
                // but greyed out through enable when GetIsBuildUp found them not ready.
                if (d.masterData.rareRank == 5)
                {
                    continue;
                }

                if (!d.isBuildUp)
                {
                    d.enable = false;
                }
                else
                {
                    d.enable = true;
                }

                list.Add(d);
            }

            return list;
        }

        private List<UIJobWeaponItemData> FilterListTypeDiscard()
        {
            List<UIJobWeaponItemData> list = new List<UIJobWeaponItemData>();
            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];

                //持ってない場合は対象外
                if (!d.isHave)
                {
                    continue;
                }

                //装備してる場合は対象外
                int currId = _saveData.GetEquipCharacterId(d.uniqueData.uniqueId);
                // A non-zero character id means some character has this unique item equipped.
                if (currId != 0)
                {
                    continue;
                }

                // 特選品の類対象外
                JobWeaponItemData masterData = _masterData.masterJobWeaponItemData.GetById(d.masterData.id);
                if (SlotOpenLevel <= masterData.level)
                {
                    continue;
                }

                // Every entry that reaches this point is owned, so enable is always true here.
                d.enable = d.isHave;
                list.Add(d);
            }

            return list;
        }

        private List<UIJobWeaponItemData> FilterListTypeReceive()
        {
            List<UIJobWeaponItemData> list = new List<UIJobWeaponItemData>();

            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];

                if (d.isHave)
                {
                    continue;
                }

                // Entries that reach here are unowned, so enable becomes true and the list holds
                // every job whose weapon has not been obtained.
                d.enable = !d.isHave;
                list.Add(d);
            }

            return list;
        }

        private List<UIJobWeaponItemData> FilterListTypeReSelection()
        {
            List<UIJobWeaponItemData> list = new List<UIJobWeaponItemData>();

            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];

                //アイテム所持
                if (!d.isHave)
                {
                    continue;
                }

                JobWeaponItemData data = _masterData.masterJobWeaponItemData.GetById(d.masterData.id);

                //特選以上じゃない場合
                if (data.level < SlotOpenLevel)
                {
                    continue;
                }

                // The enable flag is not touched here, so it keeps whatever the last filter that
                // visited this entry set.
                list.Add(d);
            }
            return list;
        }


        /// <summary>
        /// リアルタイム反映用
        /// </summary>
        public void UpdateForBuild(JobWeaponParameter jobWeaponParameter, long uniqueId)
        {

            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];
                // The entry is found by its current unique id but refreshed from the bag using the
                // id in jobWeaponParameter; only the first matching entry is changed.
                if (d.uniqueData.uniqueId == uniqueId)
                {
                    UniqueItemData ud = _userData.inventory.bag.GetItemData(jobWeaponParameter.uniqueId);
                    // When the bag has no such item the old data is kept, yet the entry is still
                    // marked owned and re-checked for build-up.
                    if (ud != null)
                    {
                        d.uniqueData = ud;
                        // The abilities from the parameter overwrite those on the bag's unique
                        // item object fetched above.
                        d.uniqueData.jobWeaponAbilities = jobWeaponParameter.abilities;
                        d.masterData = ud.GetItemData(_masterData);
                    }
                    d.isHave = true;
                    d.isBuildUp = GetIsBuildUp(d);
                    break;
                }
            }
        }

        /// <summary>
        /// リアルタイム反映用
        /// </summary>
        public void UpdateforReceive(int jobId)
        {

            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];
                // There is no break after a match, so every entry of this job is refreshed; an
                // entry whose job has no weapon in the bag stays unchanged.
                if (d.jobId == jobId)
                {
                    MasterJobWeaponItemData master = _masterData.masterJobWeaponItemData;
                    // Master records are scanned in table order, and the first one of this job
                    // found in the bag wins, whatever its level.
                    for (int j = 0; j < master.records.Length; ++j)
                    {
                        JobWeaponItemData wd = master.records[j];
                        if (wd.equippedJobId == jobId)
                        {
                            UniqueItemData ud = _userData.inventory.bag.GetItemDataByMstId(wd.id);

                            if (ud != null)
                            {
                                ItemData itemData = _masterData.masterItemData.GetById(wd.id);
                                d.masterData = itemData;
                                d.uniqueData = ud;

                                d.isHave = true;
                                d.isBuildUp = GetIsBuildUp(d);

                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// リアルタイム反映用
        /// </summary>
        public void UpdateForDiscard(int jobId)
        {

            // Each entry of the job is turned back into an unowned level-1 entry with a fresh
            // UniqueItemData whose itemData is the level-1 item; without a level-1 record for the
            // job the entry is left as it is.
            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];
                if (d.jobId == jobId)
                {
                    MasterJobWeaponItemData master = _masterData.masterJobWeaponItemData;
                    for (int j = 0; j < master.records.Length; ++j)
                    {
                        JobWeaponItemData wd = master.records[j];
                        if (wd.equippedJobId == jobId && wd.level == 1)
                        {
                            ItemData itemData = _masterData.masterItemData.GetById(wd.id);

                            UniqueItemData ud = new UniqueItemData();
                            d.masterData = itemData;
                            d.uniqueData = ud;
                            d.uniqueData.itemData = itemData;
                            d.jobId = jobId;
                            d.enable = true;
                            d.selected = false;
                            d.isHave = false;
                            d.isBuildUp = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 管理しているリストのデータのJobIDをみて
        /// 一致したそのままクラスオブジェクトを返却する
        /// 特殊用途用関数
        /// </summary>
        public UIJobWeaponItemData GetJobWeaponItemDatabyJobId(int jobId)
        {
            // Returns the stored entry itself, so changes made by the caller alter this list;
            // returns null when no entry has the job.
            UIJobWeaponItemData seveData = null;
            for (int i = _data.Count, r = 0; r < i; ++r)
            {
                UIJobWeaponItemData d = _data[r];
                if (d.jobId == jobId)
                {
                    seveData = d;
                    break;
                }
            }
            return seveData;
        }


        /// <summary>
        /// ビルドアップ可能チェック
        /// </summary>
        public bool GetIsBuildUp(UIJobWeaponItemData jobWeaponData)
        {
            //持ってない
            if (!jobWeaponData.isHave)
            {
                return false;
            }

            // All checks run without returning early, and any failed one leaves result false.
            bool result = true;

            // The master record of the entry's current item supplies the required build-up count,
            // the gold cost and up to three cost items.
            JobWeaponItemData data = _masterData.masterJobWeaponItemData.GetById(jobWeaponData.masterData.id);

            //武器ビルドアップでは、唯一所持数が関与してくるので気をつける。
            if (jobWeaponData.uniqueData.buildup < data.needBuildup)  //基本的に1
            {
                result = false;
            }

            //必須ビルドアップ用の資金
            if (_userData.inventory.gold.money < data.costZell)
            {
                result = false;
            }

            //消費アイテムの数
            if (0 != data.costItemId1)
            {
                // For example, costItemNum1 of 3 with only 2 in the bag makes the weapon not
                // ready; slots whose item id is 0 are skipped.
                if (_userData.inventory.bag.CheckExistCountByMstId(data.costItemId1) < data.costItemNum1)
                {
                    result = false;
                }
            }

            if (0 != data.costItemId2)
            {
                if (_userData.inventory.bag.CheckExistCountByMstId(data.costItemId2) < data.costItemNum2)
                {
                    result = false;
                }
            }

            if (0 != data.costItemId3)
            {
                if (_userData.inventory.bag.CheckExistCountByMstId(data.costItemId3) < data.costItemNum3)
                {
                    result = false;
                }
            }

            return result;
        }

        //---------------------------------
        //private

        private void CreateJobWeaponData()
        {
            _data.Clear();

            CharacterJobStatus[] jobStatus = _saveData.GetPlayer().status.jobData.jobList;
            if (jobStatus == null)
            {
                // A null job list is treated as empty, which leaves the data list empty too.
                jobStatus = new CharacterJobStatus[0];
            }

            MasterJobWeaponItemData masterWeapon = _masterData.masterJobWeaponItemData;

            //最初にしておかないと別ジョブの武器になってしまう
            for (int i = 0; i < jobStatus.Length; ++i)
            {
                // Only the first record of the job at FirstLevel is used; the break also fires
                // when that item has no item master entry, so such a job gets no entry.
                for (int k = 0; k < masterWeapon.records.Length; ++k)
                {
                    JobWeaponItemData data = masterWeapon.records[k];
                    int jobId = jobStatus[i].jobId;

                    //ジョブと入手経路が一致しているレベル1武器を探す。
                    if (data.equippedJobId == jobId && data.level == FirstLevel)
                    {
                        ItemData itemData = _masterData.masterItemData.GetById(data.id);
                        if (itemData != null)
                        {
                            // The starting unique item has only build-up 1 and the item id set;
                            // GetIsBuildUp returns false for it later because isHave is false.
                            UIJobWeaponItemData d = new UIJobWeaponItemData(new UniqueItemData { buildup = 1, itemId = itemData.id }, itemData);
                            d.jobId = data.equippedJobId;
                            d.enable = true;
                            d.selected = false;
                            d.isHave = false;
                            _data.Add(d);
                        }
                        break;
                    }
                }
            }

            // Second pass: the first record of the entry's job, in table order, that exists in the
            // bag replaces the starting data and marks the entry owned.
            for (int i = 0, n = _data.Count; i < n; ++i)
            {
                UIJobWeaponItemData d = _data[i];
                for (int k = 0; k < masterWeapon.records.Length; ++k)
                {
                    JobWeaponItemData data = masterWeapon.records[k];

                    if (data.equippedJobId == d.jobId)
                    {
                        UniqueItemData ud = _userData.inventory.bag.GetItemDataByMstId(data.id);
                        if (ud != null)
                        {
                            d.masterData = ud.GetItemData(_masterData);
                            d.uniqueData = ud;
                            d.isHave = true;
                            break;
                        }
                    }
                }
            }

            // Build-up status is computed last, once ownership is known, because GetIsBuildUp
            // returns false for unowned entries.
            for (int i = 0, n = _data.Count; i < n; ++i)
            {
                UIJobWeaponItemData d = _data[i];
                d.isBuildUp = GetIsBuildUp(d);
            }
        }

    }
}
