using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Loads an accessory model (files by the armor avatar record of its id) and hangs it in an
	/// accessory slot of a loaded character (CharacterLoaderUtil.CreateAccessory), placed by the
	/// equip avatar record of the same id with the player's adjustment and dye. Id 0 (or an id
	/// without records) empties the slot. LoadHumanHeadAccessoryCommand does the same for the
	/// head accessory.
	/// </summary>
	public class LoadAccessoryCommand : LoadModelCommandBase
	{
		protected int _id;
		protected int _accessoryIndex;
		protected Color32[] _dyeingColors;
		protected Vector3 _accePos;
		protected Vector3 _acceRot;
		protected Vector3 _acceScale;
		protected bool _acceMirror;
		protected AccessoryStandardPositionType _acceStandardPosition;
		protected LoadHumanCommand.PartInfo _info;
		protected AvatarAccessoryData _accessoryData;

		public LoadAccessoryCommand(Character chara, int id, int accessoryIndex, Color32[] dyeingColors, Vector3 accePos, Vector3 acceRot, Vector3 acceScale, bool acceMirror, AccessoryStandardPositionType acceStandardPosition, CharacterLoader characterLoader, MasterDatas masterDatas)
			: base(chara, characterLoader, masterDatas, null)
		{
			_id = id;
			_accessoryIndex = accessoryIndex;
			_dyeingColors = dyeingColors ?? new Color32[0];
			_accePos = accePos;
			_acceRot = acceRot;
			_acceScale = acceScale;
			_acceMirror = acceMirror;
			_acceStandardPosition = acceStandardPosition;
		}

		/// <summary>
		/// The accessory's placement, from the equip avatar record of its id; null when none.
		/// </summary>
		public static AvatarAccessoryData GetAccessoryData(MasterDatas masterDatas, int id)
		{
			AvatarEquipData equip = masterDatas.masterAvatarEquipData.GetById(id);
			if (equip == null) {
				return null;
			}
			AvatarAccessoryData data = new AvatarAccessoryData();
			data.id = equip.id;
			data.equipmentBoneType = equip.equipmentBoneType;
			data.boneName = equip.boneName;
			data.offsets = equip.offsets;
			data.rotations = equip.rotations;
			data.scales = equip.scales;
			return data;
		}

		protected override string[] GetFilenames()
		{
			if (!_chara.IsModelReady()) {
				return null;
			}
			_info = LoadHumanCommand.GetPartInfo(_masterDatas, BodyPartsType.Top, _id, _chara.GetGender());
			_accessoryData = GetAccessoryData(_masterDatas, _id);
			string[] filenames = new string[LoadHumanCommand.FilesPerPartCount];
			if (_info != null && _accessoryData != null) {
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
			if (_info == null || _accessoryData == null) {
				CharacterLoaderUtil.RemoveAccessory(_chara, _accessoryIndex);
				return;
			}
			CharacterLoaderUtil.CreateAccessory(GetModelResource(0, 1, 2), GetLoaded(3), _accessoryIndex, _accessoryData, _chara.GetGender(), _info.dyeing, _dyeingColors, _accePos, _acceRot, _acceScale, _acceMirror, _acceStandardPosition, _chara);
			HumanAvatarData humanAvatar = _chara.avatarData != null ? _chara.avatarData.GetHumanAvatar() : null;
			if (humanAvatar != null) {
				humanAvatar.accessories[_accessoryIndex].id = _id;
			}
		}
	}
}
