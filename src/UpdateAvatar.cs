namespace Briletro
{
	/// <summary>
	/// アバター更新: what a character shows from what it wears. Per part the avatar (look) item
	/// shows over the equipment; the shown items give the human avatar its top, bottom, head and
	/// weapon display ids.
	/// </summary>
	public class UpdateAvatar
	{
		//! アバターとしての種類.
		public enum AvatarDataCategory
		{
			None,
			Weapon,
			Head,
			Top,
			Bottom,
			Accessory,
		}

		private EquippedData[] _visibleEquipData = new EquippedData[0];

		//! 最後に更新したキャラクターの見た目の装備.
		public EquippedData[] GetVisibleEquipData()
		{
			return _visibleEquipData;
		}

		/// <summary>
		/// 部位ごとの見た目の装備: the avatar item where one is set, else the equipment.
		/// </summary>
		public EquippedData[] GetEquippedDatas(CharacterStatus status, CharacterData characterData, ItemBag bag, MasterDatas masterDatas)
		{
			CharacterInventory inventory = characterData != null ? characterData.inventory : null;
			EquippedData[] result = new EquippedData[CharacterStatus.EquipMax];
			for (int i = 0; i < result.Length; i++)
			{
				EquipsIndex index = (EquipsIndex)i;
				EquippedData data = new EquippedData();
				data.uniqueData = status.avatarData.GetItemUniqueData(index, bag, inventory);
				data.isAvatar = data.uniqueData != null;
				if (data.uniqueData == null)
				{
					data.uniqueData = status.equipData.GetItemUniqueData(index, bag, inventory);
				}
				if (data.uniqueData != null)
				{
					data.itemData = data.uniqueData.GetItemData(masterDatas);
				}
				result[i] = data;
			}
			return result;
		}

		/// <summary>
		/// 装備情報の更新: the character's shown equipment from its status.
		/// </summary>
		public void UpdateEquipDatasByCharacterId(int characterId, MasterDatas masterDatas, SaveData saveData, UserData userData)
		{
			CharacterData characterData = saveData.GetCharacterData(characterId);
			if (characterData == null)
			{
				return;
			}
			_visibleEquipData = GetEquippedDatas(characterData.status, characterData, userData.inventory.bag, masterDatas);
		}

		/// <summary>
		/// 見た目の更新: the shown equipment, then the avatar's display ids of the worn top, bottom,
		/// head and weapons (0 where nothing of that kind is shown).
		/// </summary>
		public void UpdateHumanAvatarByCharacter(Character character, bool updateModel, MasterDatas masterDatas, SaveData saveData, UserData userData)
		{
			CharacterData characterData = saveData.GetCharacterData(character.NetworkId);
			if (characterData == null)
			{
				return;
			}
			UpdateEquipDatasByCharacterId(character.NetworkId, masterDatas, saveData, userData);
			HumanAvatarData avatar = characterData.humanAvatar;
			avatar.topId = GetDisplayId(EquipsIndex.Top, avatar.gender);
			avatar.bottomId = GetDisplayId(EquipsIndex.Bottom, avatar.gender);
			avatar.headId = GetDisplayId(EquipsIndex.Head, avatar.gender);
			avatar.rightHandId = GetDisplayId(EquipsIndex.MainWeapon, avatar.gender);
			avatar.leftHandId = GetDisplayId(EquipsIndex.SubWeapon, avatar.gender);
		}

		public void UpdateHumanAvatarByCharacter(Character character, bool updateModel, SaveData saveData, UserData userData)
		{
			UpdateHumanAvatarByCharacter(character, updateModel, GlobalData.masterDatas, saveData, userData);
		}

		private int GetDisplayId(EquipsIndex index, GenderType gender)
		{
			EquippedData data = _visibleEquipData[(int)index];
			if (data.itemData == null)
			{
				return 0;
			}
			return data.itemData.GetEquipDisplayId(gender);
		}
	}
}
