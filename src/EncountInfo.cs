/*
 * Value type carrying the settings for starting a battle, where a zero ID means no event battle or
 * no requested BGM.
 */
namespace Briletro {
	using UnityEngine;

	public struct EncountInfo {
		public int encountEnemyId;
		public Vector3 encountEnemyPosition;
		public int eventBattleId;
		public int tutorialId;
		public int battleBgmId;
		public bool encountFixedPositionFlag;

		// 戦闘勝利後に次の戦闘が始まるかどうか
		public bool nextBattleFlag;
		// 戦闘終了後フェードインするかどうか
		public bool nextBattleFadeInFlag;

		public bool IsEventBattle() {
			return (eventBattleId != 0);
		}

		public bool IsBattleBgmRequest() {
			return (battleBgmId != 0);
		}

		// 他の戦闘に移り変わって欲しくないのでクリアできるのはEncountInfoのみとした
		public void ClearStartBattle() {
			// Being a struct method, this clears only the copy it is called on, and it leaves
			// encountEnemyId, its position and nextBattleFlag unchanged.
			this.eventBattleId = 0;
			this.tutorialId = 0;
			this.battleBgmId = 0;
			this.encountFixedPositionFlag = false;
			this.nextBattleFadeInFlag = false;
		}
	}
}
