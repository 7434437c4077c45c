namespace Briletro
{
	/// <summary>
	/// バナー1枚分の表示データ: a web topic or a shop banner.
	/// </summary>
	public class UIBannerData
	{
		public int topicId;
		public string title;
		public string explain;
		//! 押した時の遷移先 (URL or course id)
		public string transitionPage;
		public string bannerFileName;
	}
}
