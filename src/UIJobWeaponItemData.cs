/*
 * Pairs a weapon's instance data with its master definition and flags such as selection and
 * ownership, and turns the instance's job-weapon abilities into UI rows. The two GetAbilityData
 * overloads build the same rows, and the overload that takes master data also fills in each row's
 * name.
 */
using System.Collections.Generic;

namespace Briletro
{
public class UIJobWeaponItemData
{
    public UniqueItemData uniqueData;
    public ItemData masterData;
    public int jobId;
    public bool selected;
    public bool enable;
    public bool isHave;
    public bool isBuildUp;

    public UIJobWeaponItemData(UniqueItemData uniqueItemData, ItemData itemData)
    {
        uniqueData = uniqueItemData;
        masterData = itemData;
    }

    public List<UIJobWeaponAbilityData> GetAbilityData()
    {
        List<UIJobWeaponAbilityData> ability = new List<UIJobWeaponAbilityData>();

        // A null ability array yields an empty list rather than null.
        if (uniqueData.jobWeaponAbilities != null)
        {
            for (int i = 0; i < uniqueData.jobWeaponAbilities.Length; i++)
            {
                UIJobWeaponAbilityData data = new UIJobWeaponAbilityData();

                data.allIndex = i;
                data.id = uniqueData.jobWeaponAbilities[i].abilityCategoryId;
                data.abilityEffectId = uniqueData.jobWeaponAbilities[i].abilityEffectId;
                // The learning level comes only from position, index + 2: the first ability is
                // learned at level 2 and the third at level 4.
                data.learningLevel = i + 2;
                data.group = (JobWeaponAbilityGroup)uniqueData.jobWeaponAbilities[i].abilityGroupId;

                ability.Add(data);
            }
        }

        return ability;
    }

    public List<UIJobWeaponAbilityData> GetAbilityData(MasterDatas masterDatas)
    {
        List<UIJobWeaponAbilityData> ability = new List<UIJobWeaponAbilityData>();

        if (uniqueData.jobWeaponAbilities != null)
        {
            for (int i = 0; i < uniqueData.jobWeaponAbilities.Length; i++)
            {
                UIJobWeaponAbilityData data = new UIJobWeaponAbilityData();

                data.allIndex = i;
                data.id = uniqueData.jobWeaponAbilities[i].abilityCategoryId;
                data.abilityEffectId = uniqueData.jobWeaponAbilities[i].abilityEffectId;
                data.learningLevel = i + 2;
                data.group = (JobWeaponAbilityGroup)uniqueData.jobWeaponAbilities[i].abilityGroupId;

                JobWeaponPassiveData passiveData = masterDatas.masterJobWeaponPassiveData.GetById(uniqueData.jobWeaponAbilities[i].abilityCategoryId);
                // The name is looked up by category id. When no passive entry matches, the row
                // keeps its default name.
                if (passiveData != null) {
                    data.name = passiveData.name;
                }

                ability.Add(data);
            }
        }

        return ability;
    }
}
}
