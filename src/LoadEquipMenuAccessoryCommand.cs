/*
 * Loads an accessory for the equipment menu through the base accessory command, changing only how
 * the result is applied. Apply saves the model's light-probe and alpha settings, then runs the
 * base Apply with light probes on and alpha off. Afterwards it puts both settings back to their
 * saved values.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuAccessoryCommand : LoadAccessoryCommand
	{
		public LoadEquipMenuAccessoryCommand(Character chara, int id, int accessoryIndex, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, accessoryIndex, dyeingColors, accePos, acceRot, acceScale, acceMirror, acceStandardPosition, characterLoader, masterDatas)
		{
		}

		protected override void Apply()
		{
			ModelObject modelObject = _chara.modelObject;
			// Both flags are read before anything changes, so the model's own settings can be
			// restored once the base Apply returns.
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
