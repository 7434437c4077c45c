/*
 * Copies one raid ranking entry into display fields: raid id, kill time in ticks, join count, kill
 * status and rewards.
 */
using UnityEngine;

namespace Briletro{
	public class UIRaidItemData{

		public long raidId;
		public long killTimeTick;
		public int joinCount;

		public enum KillStatus
		{
			Failed,
			Success
		}
		
		public KillStatus destroyed;
		
		public RaidRewardParameter[] rewardStatus;

		/// <summary>
		/// The constructor does not set this field.
		/// </summary>
		public EnemyData enemyData;

		public UIRaidItemData(RaidRankingParameter raidRanking)
		{
			raidId = raidRanking.RaidId;
			killTimeTick = raidRanking.CreatedAt.ticksOfUniversalTime;
			joinCount = raidRanking.JoinCount;
			// IsDestroy is cast straight to the enum, so 0 maps to Failed and 1 to Success.
			destroyed = (KillStatus)raidRanking.IsDestroy;
			rewardStatus = raidRanking.RewardStatus;
		}


	}
}
