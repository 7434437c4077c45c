/*
 * Works like LoadAccessoryCommand but in the single head slot. The base GetFilenames supplies the
 * files and placement, and Apply either removes the head accessory or creates it and records the
 * id on the avatar.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The head accessory's load: as LoadAccessoryCommand, in the head accessory slot
	/// (CharacterLoaderUtil.CreateHeadAccessory).
	/// </summary>
	public class LoadHumanHeadAccessoryCommand : LoadAccessoryCommand
	{
		public LoadHumanHeadAccessoryCommand(Character chara, int id, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas, SaveData saveData)
			: base(chara, id, 0, dyeingColors, accePos, acceRot, acceScale, acceMirror, acceStandardPosition, characterLoader, masterDatas)
		{
			// The base chain passes null save data, so it is set here after the base constructor.
			_saveData = saveData;
		}

		protected override void Apply()
		{
			if (!_chara.IsModelReady()) {
				return;
			}
			// When there is no part or equip record (id 0 or an unknown id), the head slot is
			// cleared instead.
			if (_info == null || _accessoryData == null) {
				CharacterLoaderUtil.RemoveHeadAccessory(_chara);
				return;
			}
			CharacterLoaderUtil.CreateHeadAccessory(GetModelResource(0, 1, 2), GetLoaded(3), _accessoryData, _chara.GetGender(), _info.dyeing, _dyeingColors, _accePos, _acceRot, _acceScale, _acceMirror, _acceStandardPosition, _chara);
			HumanAvatarData humanAvatar = _chara.avatarData != null ? _chara.avatarData.GetHumanAvatar() : null;
			if (humanAvatar != null) {
				humanAvatar.headAccessory.id = _id;
			}
		}
	}
}
