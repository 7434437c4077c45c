/*
 * Holds one job-weapon ability for UI use: its indices, learning level, ids, group, name and
 * explanation. The copy constructor copies every field one by one, and the strings are shared
 * rather than cloned.
 */
using UnityEngine;

namespace Briletro
{
    public class UIJobWeaponAbilityData
    {
        public int allIndex;
        public int learningLevel;
        
        public int id;
        public int abilityEffectId;
        public int jobId;
        public JobWeaponAbilityGroup group;
        public string name;
        public string explanation;

        public UIJobWeaponAbilityData()
        {
        }

        public UIJobWeaponAbilityData(UIJobWeaponAbilityData data)
        {
            allIndex = data.allIndex;
            learningLevel = data.learningLevel;
            
            id = data.id;
            abilityEffectId = data.abilityEffectId;
            jobId = data.jobId;
            group = data.group;
            name = data.name;
            explanation = data.explanation;
        }
    }
}
