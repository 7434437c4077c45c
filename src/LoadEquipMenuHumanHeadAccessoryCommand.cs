/*
 * Loads a head accessory for the equipment menu through the base head-accessory command, including
 * its save data. Apply records the model's light-probe and alpha settings, then runs the base
 * Apply with light probes enabled and alpha disabled. It then restores both settings to their
 * recorded values.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuHumanHeadAccessoryCommand : LoadHumanHeadAccessoryCommand
	{
		public LoadEquipMenuHumanHeadAccessoryCommand(Character chara, int id, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData)
			: base(chara, id, dyeingColors, accePos, acceRot, acceScale, acceMirror, acceStandardPosition, characterLoader, masterDatas, saveData)
		{
		}

		protected override void Apply()
		{
			ModelObject modelObject = _chara.modelObject;
			// The settings are captured first so that the forced values last only for the base
			// Apply.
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
