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

		public bool IsRideActive()
		{
			return rideActive;
		}
	}
}
