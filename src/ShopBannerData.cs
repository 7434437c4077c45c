/*
 * A shop banner record whose begin and end strings bound the period in which it is shown.
 */
namespace Briletro
{
	/// <summary>
	/// バナーの1件
	/// </summary>
	public class ShopBannerData : IdData
	{
		public ShopBannerCategory bannerCategory;
		public int viewId;
		public int bannerId;
		public string beginTime;
		public string endTime;

		/// <summary>
		/// 表示期間内か (UTC ticks)
		/// </summary>
		public bool IsInnerInterval(long targetTime)
		{
			// Both ends count as inside the period, and each call parses both strings again.
			return System.DateTime.Parse(this.beginTime).Ticks <= targetTime && targetTime <= System.DateTime.Parse(this.endTime).Ticks;
		}
	}
}
