using System;

namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクターの収穫: what the ride has gathered (getItems), the item taking it costs
	/// (lostItem, null = none) and until when it can be taken (timeLimit, server time). The field
	/// keeps one; RideHarvestTimerCommand shows the harvest icon while it lasts and RideHarvestMain
	/// takes it and clears it.
	/// </summary>
	public class RideHarvestInfo
	{
		public ItemDataPacketParameter[] getItems;

		public ItemDataPacketParameter lostItem;

		public DateTime timeLimit;

		//! 受け取れる時間内か (サーバー時刻で判定)
		public bool IsInTimeLimit(FieldContext fieldContext)
		{
			return fieldContext.serverDateTime < timeLimit;
		}

		public void Clear()
		{
			getItems = null;
			lostItem = null;
			timeLimit = DateTime.MinValue;
		}
	}
}
