/*
 * Holds references to field, message, master, save, user, config and quest objects, plus the job
 * weapon and ability list data. Every field starts null and is assigned from outside, since the
 * class has no constructor or methods.
 */
using UnityEngine;

namespace Briletro{
	public class JobWeaponMenuContext
	{
		public FieldContext               fieldContext          = null;
		public FieldMessageResource       messageResource       = null;
		public MasterDatas                masterDatas           = null;
		public SaveData                   saveData              = null;
		public UserData                   userData              = null;
		public GameConfigData             gameConfigData        = null;
		public QuestManager               questManager          = null;
		public UIJobWeaponDataList        jobWeaponDataList     = null;
		public UIJobWeaponAbilityDataList abilityDataList       = null;
	}
}
