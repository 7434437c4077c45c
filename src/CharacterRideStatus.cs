/*
 * State of one held ride, filled by CharacterRideList.FromPacket from each server record.
 */
namespace Briletro
{
	/// <summary>
	/// 所持している騎乗キャラクター1体の状態
	/// </summary>
	public class CharacterRideStatus
	{
		public int rideMasterId;
		public int level;
		public int exp;
		public int limitBreakCount;
		//! 現在の見た目ID
		public int nowLookId;
		//! 騎乗キャラクターとして選択中か
		public bool rideActive;
		//! 解放した見た目ID (初期の見た目は含まない)
		public int[] openLookIds = new int[0];

		public bool IsRideActive()
		{
			return rideActive;
		}

		//! その見た目を解放しているか
		public bool IsOpenLook(int lookId)
		{
			// Linear search; the empty array default makes every look report closed.
			return System.Array.IndexOf(openLookIds, lookId) >= 0;
		}
	}
}
