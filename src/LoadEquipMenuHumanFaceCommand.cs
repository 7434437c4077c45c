/*
 * Equipment-menu face load that forwards its arguments unchanged to the base face command.
 */
using UnityEngine;

namespace Briletro
{
	public class LoadEquipMenuHumanFaceCommand : LoadHumanFaceCommand
	{
		public LoadEquipMenuHumanFaceCommand(Character chara, int id, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, id, characterLoader, masterDatas)
		{
		}
	}
}
