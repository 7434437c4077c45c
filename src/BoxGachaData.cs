/*
 * Holds one box gacha's costs and its period; IsInnerInterval parses beginTime and endTime again
 * on every call and tests the target ticks against both ends.
 */
namespace Briletro
{
	/// <summary>
	/// ボックスガチャ1箱
	/// </summary>
	public class BoxGachaData
	{
		public int boxGachaId;
		public string name;
		public int costItemId;
		public int costItemNum;
		public int costZell;
		public int costKariGold;
		//! リセット可能か
		public bool resetEnabled;
		public string beginTime;
		public string endTime;

		/// <summary>
		/// リセットできる箱か
		/// </summary>
		public bool IsResetGachaBox()
		{
			return this.resetEnabled;
		}

		/// <summary>
		/// 開催期間内か (UTC ticks)
		/// </summary>
		public bool IsInnerInterval(long targetTime)
		{
			// Both ends count: a target equal to beginTime's ticks is inside.
			return System.DateTime.Parse(this.beginTime).Ticks <= targetTime && targetTime <= System.DateTime.Parse(this.endTime).Ticks;
		}
	}
}
