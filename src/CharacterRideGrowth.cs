/*
 * Holds a ridden character's rank, level and experience figures, and derives their caps from
 * master data. Callers first load level, exp and limit-break count with SetBaseStatus or
 * SetBaseDefault, then call CalcGrowth to fill rank, maxRank, maxLevel and nextExp. Clone and
 * Subtract let two snapshots be compared field by field.
 */
using UnityEngine;
using Briletro;

namespace Briletro
{
	/**
	 * 騎乗キャラクターデータ
	 */
	public class CharacterRideGrowth {
		public const int RareRankMax = 5;
		public int rank = 0;
		public int maxRank = 0;
		public int level = 0;
		public int maxLevel = 0;
		public int exp = 0;
		public int nextExp = 0;
		public int limitBreakCount = 0;

		public CharacterRideGrowth() {
		}

		public void SetBaseDefault() {
			level = 0;
			exp = 0;
			limitBreakCount = 0;
		}
		public void SetBaseStatus(CharacterRideStatus rideStatus) {
			level = rideStatus.level;
			exp = rideStatus.exp;
			limitBreakCount = rideStatus.limitBreakCount;
		}
		public void CalcGrowth(int rideMasterId, MasterDatas masterDatas) {
			RideCharacterData rideCharacterData = masterDatas.masterRideCharacterData.GetById(rideMasterId);
			// Rank is rarity plus limit breaks, capped at RareRankMax; for example, rarity 4 with
			// 2 breaks gives 6, which is clamped to 5.
			rank = Mathf.Min(rideCharacterData.rarity + limitBreakCount, RareRankMax);
			maxRank = Mathf.Min(rideCharacterData.rarity + rideCharacterData.maxLimitBreak, RareRankMax);
			RideRarityData rideRarityData = masterDatas.masterRideRarityData.GetById(rank);
			maxLevel = rideRarityData.maxLevel;
			nextExp = 0;
			// nextExp stays 0 at level 0 and at or above the rarity's level cap, so it is 0
			// whenever no further level is reachable.
			if (level >= 1 && level < maxLevel) {
				RideLevelUpData rideLevelUpData = masterDatas.masterRideLevelUpData.GetById(rideCharacterData.levelupTableId);
				if (rideLevelUpData != null) {
					// The level table can only lower maxLevel, and only when level lies between 1
					// and the rarity cap minus one.
					if (rideLevelUpData.levels.Length < maxLevel) {
						maxLevel = rideLevelUpData.levels.Length;
					}
					RideLevelUpLevelData rideLevelUpLevelData = rideLevelUpData.GetByLevel(level);
					if (rideLevelUpLevelData != null) {
						nextExp = rideLevelUpLevelData.nextLevelExp;
					}
				}
			}
		}

		/// <summary>
		/// limitBreakCount is left unchanged, so the result keeps this object's own break count
		/// rather than a difference.
		/// </summary>
		public void Subtract(CharacterRideGrowth rideGrowth) {
			rank -= rideGrowth.rank;
			maxRank -= rideGrowth.maxRank;
			level -= rideGrowth.level;
			maxLevel -= rideGrowth.maxLevel;
			exp -= rideGrowth.exp;
			nextExp -= rideGrowth.nextExp;
		}

		public CharacterRideGrowth Clone() {
			return new CharacterRideGrowth() {
				rank = this.rank,
				maxRank = this.maxRank,
				level = this.level,
				maxLevel = this.maxLevel,
				exp = this.exp,
				nextExp = this.nextExp,
				limitBreakCount = this.limitBreakCount,
			};
		}
	}
}
