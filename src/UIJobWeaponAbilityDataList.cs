/*
 * Builds, once in the constructor, a flat list of job weapon abilities from two master tables:
 * passive abilities first, then job-specific unique abilities tagged JobOnly. allIndex numbers the
 * entries across both tables in that order. Lookups by group or by job return new instances built
 * from the stored entries. The parameterless getter returns the stored list itself.
 */
using System.Collections.Generic;

namespace Briletro
{
    public class UIJobWeaponAbilityDataList
    {
        MasterDatas _masterData;
        List<UIJobWeaponAbilityData> dataList = new List<UIJobWeaponAbilityData>();


        public UIJobWeaponAbilityDataList(MasterDatas masterData, SaveData saveData, UserData userData)
        {
            _masterData = masterData;
            CreateDataList();
        }

        public List<UIJobWeaponAbilityData> GetJobWeaponAbilityDataList()
        {
            // Returns the internal list itself, so changes made by the caller show up in later
            // lookups.
            return dataList;
        }

        public List<UIJobWeaponAbilityData> GetJobWeaponAbilityDataList(JobWeaponAbilityGroup group)
        {
            List<UIJobWeaponAbilityData> list = new List<UIJobWeaponAbilityData>();

            for (int i = 0, n = dataList.Count; i < n; ++i)
            {
                if (dataList[i].group == group)
                {
                    // Each match is wrapped in a new UIJobWeaponAbilityData built from the stored
                    // entry instead of handing out the stored object.
                    list.Add(new UIJobWeaponAbilityData(dataList[i]));
                }
            }
            return list;
        }

        public bool TryGetJobWeaponAbilityData(int jobId, out UIJobWeaponAbilityData data)
        {
            data = null;
            bool result = false;
            for (int i = 0, n = dataList.Count; i < n; ++i)
            {
                // Only JobOnly entries are searched and the first match wins; unique entries carry
                // the job id taken from their record's id field.
                if (dataList[i].group == JobWeaponAbilityGroup.JobOnly && dataList[i].jobId == jobId)
                {
                    data = new UIJobWeaponAbilityData(dataList[i]);
                    result = true;
                    break;
                }
            }
            return result;
        }

        private void CreateDataList()
        {
            // One counter spans both loops: with 3 passive and 2 unique records, the passive
            // entries get allIndex 0 to 2 and the unique ones get 3 and 4.
            int index = 0;

            // 1.ジョブパッシブ
            MasterJobWeaponPassiveData mstPassive = _masterData.masterJobWeaponPassiveData;
            for (int i = 0; i < mstPassive.records.Length; ++i)
            {
                JobWeaponPassiveData data = mstPassive.records[i];

                //データを作る
                UIJobWeaponAbilityData abilityData = new UIJobWeaponAbilityData();
                abilityData.allIndex = index++;
                abilityData.id = data.id;
                abilityData.abilityEffectId = 0;            //マスターデータに無い
                abilityData.group = data.groupId;
                abilityData.name = data.name;
                abilityData.explanation = "";
                abilityData.learningLevel = 0;              //パッシブスキルにレベルない
                // Passive entries are tied to no job, so they get jobId 0, and their group comes
                // from the record.
                abilityData.jobId = 0;
                dataList.Add(abilityData);
            }
            

            // 2.ジョブ固有
            MasterJobWeaponUniqueAbilityData mstUnique = _masterData.masterJobWeaponUniqueAbilityData;
            for (int i = 0; i < mstUnique.records.Length; ++i)
            {
                JobWeaponUniqueAbilityData data = mstUnique.records[i];

                //データを作る
                UIJobWeaponAbilityData abilityData = new UIJobWeaponAbilityData();
                abilityData.allIndex = index++;
                abilityData.jobId = data.id;
                // In unique records, id holds the job and jobWeaponUniqueAbilityId holds the
                // ability id.
                abilityData.id = data.jobWeaponUniqueAbilityId;
                abilityData.name = data.name;
                abilityData.explanation = data.explanation;
                abilityData.group = JobWeaponAbilityGroup.JobOnly;
                abilityData.learningLevel = 0;
                dataList.Add(abilityData);
            }
        }
    }
}
