/*
 * Holds an NPC's avatar data: an id, a human avatar record and coordinate data, all set in the
 * constructor and returned directly by the accessors. Before storing nothing else, the constructor
 * hands the human avatar to UpdateAvatarUtil.ModifyHumanAvatar with the master data. The type is
 * always reported as Npc, and the human flag comes from the coordinate data rather than the avatar
 * record.
 */
namespace Briletro
{
	public class CharacterNpcAvatarData : ICharacterAvatarData
	{
		//コンストラクタで設定するフィールド
		private int _id;
		private HumanAvatarData _humanAvatar;
		private CoordinateData _coordinateData;

		//コンストラクタ
		public CharacterNpcAvatarData(int id, HumanAvatarData humanAvatar, CoordinateData coordinateData, MasterDatas masterDatas)
		{
			_id = id;
			_humanAvatar = humanAvatar;
			_coordinateData = coordinateData;
			UpdateAvatarUtil.ModifyHumanAvatar(_humanAvatar, masterDatas);
		}

		////////////////////////////////////////////////////////////////////
		// contract

		public override CharacterAvatarType GetAvatarType()
		{
			return CharacterAvatarType.Npc;
		}

		public override AvatarWeaponInfo GetMainWeapon()
		{
			return _humanAvatar.mainWeapon;
		}

		public override AvatarWeaponInfo GetSubWeapon()
		{
			return _humanAvatar.subWeapon;
		}

		public override GenderType GetGender()
		{
			return _humanAvatar.gender;
		}
		public override int GetId()
		{
			return _id;
		}

		public override bool IsHuman()
		{
			return _coordinateData.IsHuman();
		}

		public override CoordinateData GetCoordinate()
		{
			return _coordinateData;
		}

		public override HumanAvatarData GetHumanAvatar()
		{
			return _humanAvatar;
		}
	}

}
