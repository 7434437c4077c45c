using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Loads a weapon model (its files by the armor avatar record of its id) and hangs it on a
	/// loaded character through CharacterLoaderUtil.CreateWeapon, placed by the equip avatar record
	/// of the same id (sheathed and drawn), with the player's sheathe adjustment and dye. Id 0 (or
	/// an id without records) takes the weapon off.
	/// </summary>
	public class LoadWeaponCommand : LoadModelCommandBase
	{
		protected int _id;
		protected int _weaponIndex;
		protected bool _attach;
		protected Color32[] _dyeingColors;
		protected Vector3 _sheathePos;
		protected Vector3 _sheatheRot;
		protected Vector3 _sheatheScale;
		protected bool _mirror;
		protected AccessoryStandardPositionType _standardPosition;
		private LoadHumanCommand.PartInfo _info;
		private AvatarEquipData _equipData;

		public LoadWeaponCommand(Character chara, int id, int weaponIndex, bool attach, Color32[] dyeingColors, Vector3 weaponSheathePos, Vector3 weaponSheatheRot, Vector3 weaponSheatheScale, bool weaponMirror, AccessoryStandardPositionType weaponStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, characterLoader, masterDatas, null)
		{
			_id = id;
			_weaponIndex = weaponIndex;
			_attach = attach;
			_dyeingColors = dyeingColors ?? new Color32[0];
			_sheathePos = weaponSheathePos;
			_sheatheRot = weaponSheatheRot;
			_sheatheScale = weaponSheatheScale;
			_mirror = weaponMirror;
			_standardPosition = weaponStandardPosition;
		}

		protected override string[] GetFilenames()
		{
			if (!_chara.IsModelReady()) {
				return null;
			}
			_info = LoadHumanCommand.GetPartInfo(_masterDatas, BodyPartsType.RightHand, _id, _chara.GetGender());
			_equipData = _masterDatas.masterAvatarEquipData.GetById(_id);
			string[] filenames = new string[LoadHumanCommand.FilesPerPartCount];
			if (_info != null && _equipData != null) {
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
			if (_info == null || _equipData == null) {
				CharacterLoaderUtil.RemoveWeapon(_chara, _weaponIndex);
				return;
			}
			CharacterLoaderUtil.CreateWeapon(GetModelResource(0, 1, 2), GetLoaded(3), _weaponIndex, _attach, _equipData, _equipData, _chara.GetGender(), _info.dyeing, _dyeingColors, _sheathePos, Quaternion.Euler(_sheatheRot), _sheatheScale, _mirror, _standardPosition, _chara);
			HumanAvatarData humanAvatar = _chara.avatarData != null ? _chara.avatarData.GetHumanAvatar() : null;
			if (humanAvatar != null) {
				AvatarWeaponInfo weapon = (_weaponIndex == 0) ? humanAvatar.mainWeapon : humanAvatar.subWeapon;
				weapon.id = _id;
			}
		}
	}
}
