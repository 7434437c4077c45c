/*
 * Loads a weapon for the equipment menu, passing the sheathe transform, mirror flag and standard
 * position on to the base weapon command. Apply keeps the base loading but wraps the base Apply:
 * light probes are forced on and alpha off while it runs. Both model settings are then restored to
 * what they were before.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuWeaponCommand : LoadWeaponCommand
	{
		public LoadEquipMenuWeaponCommand(Character chara, int id, int weaponIndex, bool attach, Color32[] dyeingColors, Vector3 weaponSheathePos, Vector3 weaponSheatheRot, Vector3 weaponSheatheScale, bool weaponMirror, AccessoryStandardPositionType weaponStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, weaponIndex, attach, dyeingColors, weaponSheathePos, weaponSheatheRot, weaponSheatheScale, weaponMirror, weaponStandardPosition, characterLoader, masterDatas)
		{
		}

		protected override void Apply()
		{
			ModelObject modelObject = _chara.modelObject;
			// The flags are saved before the overrides, so the model returns to its previous state
			// after the base Apply.
			bool backupLightProbeEnabled = modelObject.IsLightProbeEnabled();
			bool backupAlphaEnabled      = modelObject.IsAlphaEnabled();

			modelObject.SetLightProbeEnabled(true);
			modelObject.SetAlphaEnabled(false);
			base.Apply();
			modelObject.SetLightProbeEnabled(backupLightProbeEnabled);
			modelObject.SetAlphaEnabled(backupAlphaEnabled);
		}
	}

}
