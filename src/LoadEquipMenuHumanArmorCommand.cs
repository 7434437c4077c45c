/*
 * Equipment-menu variant of the human armor load that passes every argument unchanged to its base
 * command.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuHumanArmorCommand : LoadHumanArmorCommand
	{
		public LoadEquipMenuHumanArmorCommand(Character chara, int id, BodyPartsType partsType, Color32[] dyeingColors, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, partsType, dyeingColors, characterLoader, masterDatas)
		{
		}
	}
}
