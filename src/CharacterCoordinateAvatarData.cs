/*
 * Avatar data of the coordinate kind. It holds an id, a human avatar and a coordinate record, and
 * answers the queries from them: weapons and gender come from the human avatar, and IsHuman comes
 * from the coordinate record.
 */
namespace Briletro {
	public class CharacterCoordinateAvatarData : ICharacterAvatarData {
		private int _id;
		private HumanAvatarData _humanAvatar;
		private CoordinateData _coordinateData;

		public CharacterCoordinateAvatarData(int id, HumanAvatarData humanAvatar, CoordinateData coordinateData) {
			this._id = id;
			this._humanAvatar = humanAvatar;
			this._coordinateData = coordinateData;
		}

		/// <summary>
		/// Looks up the coordinate by id in master data, takes that record's human avatar, and
		/// passes it to ModifyHumanAvatar with the master data. The other constructor stores both
		/// objects as given.
		/// </summary>
		public CharacterCoordinateAvatarData(int id, MasterDatas masterDatas) {
			this._id = id;

			CoordinateData coordinateData = masterDatas.masterCoordinateData.GetById(id);
			this._humanAvatar = coordinateData.humanAvatar;
			this._coordinateData = coordinateData;

			UpdateAvatarUtil.ModifyHumanAvatar(this._humanAvatar, masterDatas);
		}

		public override CharacterAvatarType GetAvatarType() {
			return CharacterAvatarType.Coordinate;
		}

		public override AvatarWeaponInfo GetMainWeapon() {
			return this._humanAvatar.mainWeapon;
		}

		public override AvatarWeaponInfo GetSubWeapon() {
			return this._humanAvatar.subWeapon;
		}

		public override GenderType GetGender() {
			return this._humanAvatar.gender;
		}

		public override int GetId() {
			return this._id;
		}

		public override bool IsHuman() {
			return this._coordinateData.IsHuman();
		}

		public override CoordinateData GetCoordinate() {
			return this._coordinateData;
		}

		public override HumanAvatarData GetHumanAvatar() {
			return this._humanAvatar;
		}
	}
}
