using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Swaps one body part of a loaded human (an armor piece, and through the face and hair
	/// commands those parts): the part's files by its id, then CharacterLoaderUtil.
	/// ChangePartsForHuman on the character's model and avatar. Id 0 takes the part off. A
	/// character with no model or no human avatar stops the command.
	/// </summary>
	public class LoadHumanArmorCommand : LoadModelCommandBase
	{
		protected int _id;
		protected BodyPartsType _partsType;
		protected Color32[] _dyeingColors;
		private LoadHumanCommand.PartInfo _info;

		public LoadHumanArmorCommand(Character chara, int id, BodyPartsType partsType, Color32[] dyeingColors, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, characterLoader, masterDatas, null)
		{
			_id = id;
			_partsType = partsType;
			_dyeingColors = dyeingColors ?? new Color32[0];
		}

		protected override string[] GetFilenames()
		{
			if (!_chara.IsModelReady() || _chara.avatarData == null || _chara.avatarData.GetHumanAvatar() == null) {
				return null;
			}
			_info = LoadHumanCommand.GetPartInfo(_masterDatas, _partsType, _id, _chara.GetGender());
			string[] filenames = new string[LoadHumanCommand.FilesPerPartCount];
			if (_info != null) {
				filenames[0] = _info.modelPath;
				filenames[1] = _info.texturePath;
				filenames[2] = _info.utilityTexturePath;
				filenames[3] = _info.physicsBonePath;
			}
			return filenames;
		}

		protected override void Apply()
		{
			if (!_chara.IsModelReady()) {
				return;
			}
			HumanAvatarData humanAvatar = _chara.avatarData.GetHumanAvatar();
			ModelObject model = _chara.modelObject;
			if (_info == null) {
				CharacterLoaderUtil.RemovePartsForHuman(_partsType, humanAvatar, model.humanModelCustom, model);
				return;
			}
			CharacterLoaderUtil.ChangePartsForHuman(_partsType, _id, GetModelResource(0, 1, 2), GetLoaded(3), humanAvatar, model.humanModelCustom, model, _info.armorType, _info.heightOffset, _info.helmFit, _info.dyeing, _dyeingColors);
		}
	}
}
