/*
 * Holds one character entering the field or a battle as flat public fields, filled by one of two
 * FromPacket overloads. The field overload copies position, rotation, field AI, level, rarity and
 * the time limit from the packet. The battle overload zeroes position and rotation, marks the
 * entrant as in battle and fixes the field-only values to neutral ones. Both overloads fill only
 * the avatar fields that match the packet's avatar type, so fields for other avatar types keep
 * whatever an earlier call left in them.
 */
namespace Briletro
{
  using UnityEngine;

	/// <summary>
	///  入場キャラクタ
	/// </summary>
	public class EntrantCharacter
	{

		public int objectId;
		public ObjectType	objectType;
		public string name;
		public Vector3 position;
		public float rotationY;
		public int hitPoint;
		public int maxHitPoint;
		public bool isBattle;
		public EntrantAvatarType avatarType;
		public int presetAvatarId;
		public HumanAvatarData avatarHuman;
		public int enemyId;
		public int level;
		public int enemyIndex;		//ローカルで設定する敵の総合インデックス番号
		public int[] enemyIndividuals;
		public bool ableToEnterBattle;
		public FieldEntrantMoveMode fieldAIId;
		public int eventBattleId;
		public RareClass rareRank;
		public bool gm;
		public long limitedTick;
		public int parentObjectId;
		public int partyMemberId;           // パーティメンバーID
		public bool recvMove;			//受信したフラグ
		public bool recvEntrantBattleChanged;	//受信したフラグ
		public bool recvAbleToEnterBattle;	//受信したフラグ
		public RideCharacterAvatarLookParameter rideCharacterLook;

		public EntrantCharacter() {
		}

		/// <summary>
		/// パケットクラスから変換
		/// </summary>
		/// <param name="packet">パケット</param>
		public void FromPacket(FieldEntrantEvent packet) {
			this.objectId = packet.objectId;
			this.objectType = packet.objectType;
			this.name = packet.name;
			// Set writes the three packet components into this struct field in place.
			this.position.Set(packet.position.x, packet.position.y, packet.position.z);
			this.rotationY = packet.rotationY;
			this.hitPoint = packet.hitPoint;
			this.maxHitPoint = packet.maxHitPoint;
			this.isBattle = packet.isBattle;

			this.avatarType = packet.avatarLook.avatarType;
			// Only the branch matching the avatar type is written. A type with no case here leaves
			// the preset id, human data and enemy fields all untouched.
			switch(this.avatarType) {
				case EntrantAvatarType.Preset:
					this.presetAvatarId = packet.avatarLook.presetAvatarId;
					break;
				case EntrantAvatarType.Human:
					this.avatarHuman = new HumanAvatarData();
					this.avatarHuman.FromPacket(packet.avatarLook.humanAvatar);
					break;
				case EntrantAvatarType.Enemy:
					this.enemyId = packet.avatarLook.monster.monsterId;
					this.enemyIndex = -1;		//MstIDから相手を特定できないので使えないことを表す-1
					this.enemyIndividuals = packet.avatarLook.monster.monsterIndividuals;
					break;
			}

			// These field-only values come straight from the packet here, while the battle
			// overload overwrites them with fixed defaults.
			this.ableToEnterBattle = packet.ableToEnterBattle;
			this.fieldAIId = packet.fieldAIId;
			this.eventBattleId = packet.eventBattleId;
			this.level = packet.Level;
			this.rareRank = (RareClass)packet.rareRank;
			this.gm = packet.GmFlg;

			// With no limitedAt in the packet, limitedTick is not assigned, so a reused instance
			// keeps its earlier value.
			if( packet.limitedAt != null ){
				limitedTick = packet.limitedAt.ticksOfUniversalTime;
			}

			this.parentObjectId = packet.parentObjectId;
			this.partyMemberId = packet.avatarLook.partyMemberId;
			this.rideCharacterLook = packet.RideCharacterLook; 
		}

		/// <summary>
		/// バトルキャラのパケット情報をEntrantCharacterに変換する
		/// </summary>
		/// <param name="packet">パケット</param>
		public void FromPacket( BattleEntrantEvent packet ) {
			this.objectId = packet.objectId;
			this.objectType = packet.objectType;
			this.name = packet.name;
			this.position = Vector3.zero;	//バトルは詳細な座標がない
			this.rotationY = 0f;	//バトルは詳細な回転がない
			this.hitPoint = packet.hitPoint;
			this.maxHitPoint = packet.maxHitPoint;
			this.isBattle = true;	//この行での生成は全部バトル

			this.avatarType = packet.avatarLook.avatarType;
			switch( this.avatarType ) {
			case EntrantAvatarType.Preset:
				this.presetAvatarId = packet.avatarLook.presetAvatarId;
				break;
			case EntrantAvatarType.Human:
				this.avatarHuman = new HumanAvatarData();
				this.avatarHuman.FromPacket( packet.avatarLook.humanAvatar );
				break;
			case EntrantAvatarType.Enemy:
				this.enemyId = packet.avatarLook.monster.monsterId;
				// Battle packets carry the enemy index directly, so it is usable here, unlike the
				// -1 set by the field overload.
				this.enemyIndex = packet.enemyIndex;
				this.enemyIndividuals = packet.avatarLook.monster.monsterIndividuals;
				break;
			}

			this.ableToEnterBattle = true;	//バトル中の敵にはフィールド情報は無い
			this.fieldAIId = FieldEntrantMoveMode.Stop;	//↑に同じ
			this.eventBattleId = 0;	//↑に同じ
			this.level = 0;			//↑に同じ
			this.rareRank = RareClass.Normal;//↑に同じ
			this.gm = packet.GmFlg;
			this.parentObjectId = packet.ParentObjectId;
			// rideCharacterLook and limitedTick are not written by this overload, so they keep the
			// values from any earlier call.
			this.partyMemberId = packet.avatarLook.partyMemberId;
		}

	}	//public class EntrantCharacter
}	//namespace Briletro
