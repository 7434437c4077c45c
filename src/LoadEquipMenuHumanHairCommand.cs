/*
 * Equipment-menu hair load that passes the id, parts type and loaders unchanged to the base hair
 * command.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuHumanHairCommand : LoadHumanHairCommand
	{
		public LoadEquipMenuHumanHairCommand(Character chara, int id, BodyPartsType partsType, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, partsType, characterLoader, masterDatas)
		{
		}
	}

}
